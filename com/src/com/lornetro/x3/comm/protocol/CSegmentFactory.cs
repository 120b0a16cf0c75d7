/*
 * Base for segment factories. It holds the tracer that subclasses pass in and declares the two
 * newSegment entry points: one over a CConnectionBuffer with a count of previous segments, and one
 * over a plain InputStream. Subclasses call its trace routines before building a segment. The
 * static readByte helpers allocate an array of the requested length and fill it completely, either
 * through ConnectionBuffer's own read with a purge flag or by looping over InputStream.read. They
 * turn read failures into CCommException with CANT_READ. The string constants are labels for trace
 * entries and texts for short-read messages.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

namespace com.lornetro.x3.comm.protocol
{
    public abstract class CSegmentFactory : java.lang.Object, ISegmentFactory
    {
		/// <summary>
		/// Labels written as field or method names into trace buffers, or used as message texts.
		/// </summary>
		internal const string LIB_ACTIONID = "ActionId";

		internal const string LIB_COMPLETESIZE = "CompleteSize";

		internal const string LIB_DEFSISLOADED = "DefsIsLoaded";

		internal const string LIB_FULLNODEID = "FullNodeId";

		internal const string LIB_HASDEF = "HasDef";

		internal const string LIB_HEADERSIZE = "HeaderSize";

		internal const string LIB_LENTOREAD = "LenToRead";

		internal static string LIB_METHOD_BUILDSEGACT = "buildSegmentAction";

		internal const string LIB_METHOD_NEWSEG = "newSegment";

		internal const string LIB_NODEID = "NodeId";

		internal const string LIB_NOTENOUGHTBYTES_AH = " Not enoutgh bytes: miss lg and actionid, only resu";

		internal const string LIB_NOTENOUGHTBYTES_BH = " Not enoutgh bytes: miss nodeid, only node base header (4 or 5 bytes, but not a complete nodeid).";

		internal const string LIB_NOTENOUGHTBYTES_HI = " Not enoutgh bytes: node base header not complete (less than 3 bytes).";

		internal const string LIB_NOTENOUGHTBYTES_HL = " Not enoutgh bytes: launch segment header is not complete (less than 2 bytes).";

		internal const string LIB_NOTENOUGHTBYTES_PR = " Not enoutgh bytes: property not complete (less than 5 bytes). [%d] properties already detected in the stream of [%d] bytes.";

		internal const string LIB_NOTENOUGHTBYTES_RE = " Not enoutgh bytes: resu not complete";

		internal const string LIB_NOTENOUGHTBYTES_SE = " Not enoutgh bytes: miss third byte of nodeid";

		internal const string LIB_NUM_PREV = "NumPreviousSegment";

		internal const string LIB_PROTOCOL_NUM = "ProtocolNum";

		internal const string LIB_STREAMLEN = "StreamLen";

		/// <summary>
		/// Header sizes in bytes for segment kinds. The NOTENOUGHTBYTES messages quote the same
		/// minimums, such as fewer than 3 bytes for a node base header and fewer than 2 for a
		/// launch segment header.
		/// </summary>
		internal static int SEGACT_HEADER_ACTION_SIZE = 2;

		internal static int SEGACT_HEADER_BASE_SIZE = 5;

		internal static int SEGACT_HEADER_LONG_SIZE = 2;

		internal static int SEGNLAUNCH_HEADER_BASE_SIZE = 2;

		internal static int SEGNODE_HEADER_BASE_SIZE = 3;

		/// <summary>
		/// Tracer given at construction. Subclasses hand it to each segment they create, and
		/// traceNewSegment dereferences it without a null check.
		/// </summary>
		protected internal ITracer pTracer;

		/// <summary>
		/// Builds a segment for data held in a connection buffer. The factories here use
		/// aNumPreviousSeg only for tracing.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public abstract CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg);

		/// <summary>
		/// Stream form, for a plain InputStream source. The factories here turn I/O failures into
		/// CCommException.
		/// </summary>
		public abstract CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aConnBuffer, int aSizeOfReadSeg);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void ji()
		{
		}

		[LineNumberTable(new byte[] { 159, 123, 66, 136, 139, 125, 98, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public static byte[] readByte(InputStream aStream, int aLength)
		{
			try
			{
				// An aLength of zero returns an empty array without touching the stream, because
				// readFully's loop never runs.
				byte[] bytes = new byte[aLength];
				readFully(aStream, bytes, aLength);
                return bytes;
			}
			catch (System.Exception caught)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				// Unlike the three-argument overload, this one prints the stack trace before
				// wrapping the exception.
				ex.printStackTrace();
				throw new CCommException(CCommException.CANT_READ, ex);
			}
        }

		// Reads until aLength bytes are in the array; a stream that ends first raises EOFException.
		private static void readFully(InputStream aStream, byte[] aBuffer, int aLength)
		{
			int done = 0;
			while (done < aLength)
			{
				// read may return fewer bytes than asked, so the offset advances by count and the
				// rest is requested again. For example, 10 bytes arriving as 6 then 4 take two
				// calls, and the second reads 4 bytes at offset 6.
				int count = aStream.read(aBuffer, done, aLength - done);
				if (count < 0)
				{
					throw new EOFException();
				}
				done += count;
			}
		}

		[LineNumberTable(new byte[] { 159, 120, 97, 67, 136, 105, 147, 171, 125, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public static byte[] readByte(InputStream aStream, int aLength, bool purgebuffer)
		{
			try
			{
				byte[] bytes = new byte[aLength];
				// A ConnectionBuffer receives the purge flag through its own four-argument read.
				// Any other stream ignores purgebuffer and is simply read to the full length.
				if (aStream is ConnectionBuffer)
				{
					((ConnectionBuffer)aStream).read(bytes, 0, aLength, purgebuffer);
				}
				else
				{
					readFully(aStream, bytes, aLength);
				}
				return bytes;
			}
			catch (System.Exception caught)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				throw new CCommException(CCommException.CANT_READ, ex);
			}
        }

		[LineNumberTable(new byte[] { 159, 116, 162, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CSegmentFactory(ITracer aTracer)
		{
			pTracer = aTracer;
		}

		[LineNumberTable(117)]
		internal virtual ITracer getTracer()
		{
			return pTracer;
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			147,
			109,
			109,
			111,
			110,
			115,
			110,
			116,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceNewSegment(int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			// The entry is built only when the tracer's level filter accepts 10. The buffer is
			// taken from the tracer and pushed back after the trace call.
			if (pTracer.traceLevelFilter(10))
			{
				CTraceBuffer popTraceBuffer = pTracer.popTraceBuffer();
				popTraceBuffer.appendMethodName(LIB_METHOD_NEWSEG);
				popTraceBuffer.appendDescr(LIB_NUM_PREV, aNumPreviousSeg);
				popTraceBuffer.appendDescr(LIB_PROTOCOL_NUM, aRemoteProtocolNum);
				// StreamLen records the bytes available in the connection buffer at this moment,
				// while CompleteSize records the expected segment size, so the two can differ.
				popTraceBuffer.appendDescr(LIB_STREAMLEN, aConnBuffer.getAvailableBytes());
				popTraceBuffer.appendDescr(LIB_COMPLETESIZE, aSizeOfReadSeg);
				pTracer.trace(ikvm.@internal.ClassLiteral<CFactoryOfSegment>.Value, 9, popTraceBuffer);
				pTracer.pushTraceBuffer(popTraceBuffer);
			}
		}

		[LineNumberTable(new byte[] { 159, 100, 162, 144, 109, 109, 110, 110, 116, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceNewSegment(int aRemoteProtocolNum, int aConnBufferLength)
		{
			// Shorter form for plain streams: it records no previous-segment count and no complete
			// size.
			if (pTracer.traceLevelFilter(10))
			{
				CTraceBuffer popTraceBuffer = pTracer.popTraceBuffer();
				popTraceBuffer.appendMethodName(LIB_METHOD_NEWSEG);
				popTraceBuffer.appendDescr(LIB_PROTOCOL_NUM, aRemoteProtocolNum);
				popTraceBuffer.appendDescr(LIB_STREAMLEN, aConnBufferLength);
				pTracer.trace(ikvm.@internal.ClassLiteral<CFactoryOfSegment>.Value, 9, popTraceBuffer);
				pTracer.pushTraceBuffer(popTraceBuffer);
			}
		}

		[LineNumberTable(138)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Gives the simple name of the concrete class, for example CSegmentFusionFactory, not
			// the base class name.
			return java.lang.Object.instancehelper_getClass(this).getSimpleName();
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 235, 90, 199, 199, 167, 167
		})]
		static CSegmentFactory()
		{
        }
	}
}
