/*
 * Reads the unread bytes of a connection buffer and builds the matching segment object, or builds
 * an action segment straight from an action id. buildSegment picks one private builder per segment
 * kind. The node and action builders parse header bytes, look up a definition for the remote
 * protocol number, and pick the extended segment class when that definition has extends. The
 * binary, launch, line and flow builders only trace and construct, using a size from the caller,
 * the available byte count or no size at all. Every trace block pops a trace buffer from the
 * tracer, fills it, traces it and pushes it back.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;
using ikvm.@internal;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Static factory that turns the bytes at the read offset of a connection buffer into a segment
	/// of the requested kind. When a segment is incomplete it throws CCommException code 12
	/// (buildSegmentNode may also return null), and other failures surface as code 5.
	/// </summary>
	public class CFactoryOfSegment : java.lang.Object
	{
		/// <summary>
		/// The LIB_ strings below are labels and messages for trace buffers and exception texts;
		/// each one is assigned in the static constructor.
		/// </summary>
		private static global::System.String LIB_ACTIONID;

		private static global::System.String LIB_COMPLETESIZE;

		private static global::System.String LIB_FULLNODEID;

		private static global::System.String LIB_HASDEF;

		private static global::System.String LIB_DEFSISLOADED;

		private static global::System.String LIB_HEADERSIZE;

		private static global::System.String LIB_LENTOREAD;

		private static global::System.String LIB_METHOD_BUILDSEGACT;

		private static global::System.String LIB_METHOD_BUILDSEGNODE;

		private static global::System.String LIB_NODEID;

		private static global::System.String LIB_NOTENOUGHTBYTES_HI;

		private static global::System.String LIB_NOTENOUGHTBYTES_AH;

		private static global::System.String LIB_NOTENOUGHTBYTES_BH;

		private static global::System.String LIB_NOTENOUGHTBYTES_RE;

		private static global::System.String LIB_NOTENOUGHTBYTES_SE;

		private static global::System.String LIB_STREAMLEN;

		/// <summary>
		/// Action header sizes in bytes: the action id, the minimum stream length and the length
		/// field, set to 2, 5 and 2 in the static constructor.
		/// </summary>
		private static int SEGACT_HEADER_ACTION_SIZE;

		private static int SEGACT_HEADER_BASE_SIZE;

		private static int SEGACT_HEADER_LONG_SIZE;

		/// <summary>
		/// Bytes needed before a node's body length can be read: one leading byte plus the 2-byte
		/// length at offset 1.
		/// </summary>
		private static int SEGNODE_HEADER_BASE_SIZE;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void iv()
		{
		}

		/// <summary>
		/// Parses a node segment at the read offset. It checks the base header, derives the
		/// complete size from the body length and decodes a 2- or 3-byte node id through CDefNode's
		/// validExtend steps. It then looks up the node definition and builds a CSegmentNode or
		/// CSegmentNodeExtended. aNumPreviousSegment is not read in this method.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			18,
			161,
			67,
			232,
			71,
			172,
			142,
			104,
			109,
			109,
			110,
			111,
			200,
			243,
			69,
			135,
			202,
			231,
			70,
			235,
			85,
			213,
			145,
			105,
			110,
			110,
			112,
			112,
			112,
			201,
			179,
			228,
			69,
			139,
			108,
			100,
			102,
			167,
			139,
			112,
			100,
			102,
			231,
			79,
			133,
			101,
			234,
			75,
			169,
			145,
			105,
			110,
			110,
			112,
			112,
			112,
			169,
			131,
			120,
			165,
			150,
			152,
			105,
			110,
			111,
			126,
			127,
			10,
			111,
			112,
			112,
			144,
			101,
			180,
			233,
			70,
			133,
			185,
			138,
			210,
			191,
			13,
			131
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentNode(ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, long aNumPreviousSegment)
		{
			int availableBytes = aConnBuffer.getAvailableBytes();
			// Under 3 bytes even the body length cannot be read, so the method stops with
			// LENGTH_ERROR before touching offset 1.
			if (availableBytes < SEGNODE_HEADER_BASE_SIZE)
			{
				if (aTraceThisConnOn && aTracer.traceLevelFilter(9))
				{
					// Trace buffers come from the tracer's pool and must be pushed back after use.
					CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGNODE);
					cTraceBuffer.append(LIB_NOTENOUGHTBYTES_HI);
					cTraceBuffer.appendDescr(LIB_STREAMLEN, availableBytes);
					aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
					aTracer.pushTraceBuffer(cTraceBuffer);
				}
				throw new CCommException(CCommException.LENGTH_ERROR, LIB_NOTENOUGHTBYTES_HI);
			}
			// Node header: 3 base bytes, the 16-bit value at read offset 1 is the body length.
			// Example: body length 40 gives a complete size of 3 + 40 = 43 bytes.
			int headerSize = SEGNODE_HEADER_BASE_SIZE;
			int bodyLength = aConnBuffer.getShortAfterReadOffset(1);
			int completeSize = headerSize + bodyLength;
			// lenToRead is what limitLenToRead returns for completeSize; the id checks below
			// compare against it, not against completeSize.
			int lenToRead = aConnBuffer.limitLenToRead(completeSize);
			// Fewer than 5 readable bytes means the first two node-id bytes (offsets 3 and 4) are
			// not present in the segment.
			if (lenToRead < 5)
			{
				if (aTraceThisConnOn && aTracer.traceLevelFilter(9))
				{
					CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGNODE);
					cTraceBuffer.append(LIB_NOTENOUGHTBYTES_BH);
					cTraceBuffer.appendDescr(LIB_COMPLETESIZE, completeSize);
					cTraceBuffer.appendDescr(LIB_LENTOREAD, lenToRead);
					aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
					aTracer.pushTraceBuffer(cTraceBuffer);
				}
				throw new CCommException(CCommException.LENGTH_ERROR, LIB_NOTENOUGHTBYTES_BH);
			}
			// Stays 0 only until one of the two id branches below assigns it.
			int nodeId = 0;
			sbyte idByte1 = (sbyte)aConnBuffer.getByteAfterReadOffset(3);
			// A negative result from validExtend_1 flags that the id continues into the next byte;
			// its magnitude is carried into validExtend_2.
			int lookup = com.lornetro.x3.comm.protocol.defs.CDefNode.validExtend_1(aTracer, aTraceThisConnOn, (byte)idByte1);
			int ext2Idx = 0;
			if (lookup < 0)
			{
				// Example: a first-step result of -3 gives ext2Idx 3 for the second step; a result
				// of 0 or more leaves ext2Idx at 0.
				ext2Idx = lookup * -1;
			}
			sbyte idByte2 = (sbyte)aConnBuffer.getByteAfterReadOffset(4);
			// The second step gets the first id byte again, the carried index and the byte at
			// offset 4, and its result replaces lookup.
			lookup = com.lornetro.x3.comm.protocol.defs.CDefNode.validExtend_2(aTracer, aTraceThisConnOn, (byte)idByte1, ext2Idx, (byte)idByte2);
			int ext3Idx = 0;
			if (lookup < 0)
			{
				ext3Idx = lookup * -1;
			}
			// A non-negative result from validExtend_2 is the full node id and the header grows to
			// 5 bytes. Otherwise a third id byte at offset 5 is needed and the header grows to 6
			// bytes.
			if (ext3Idx == 0)
			{
				nodeId = lookup;
				headerSize += 2;
			}
			else
			{
				// A 3-byte id ends at offset 5, so 6 readable bytes are required.
				if (lenToRead < 6)
				{
					if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
					{
						CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
						cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGNODE);
						cTraceBuffer.append(LIB_NOTENOUGHTBYTES_SE);
						cTraceBuffer.appendDescr(LIB_COMPLETESIZE, completeSize);
						cTraceBuffer.appendDescr(LIB_LENTOREAD, lenToRead);
						aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
						aTracer.pushTraceBuffer(cTraceBuffer);
					}
					// Only this path returns null instead of throwing when the third id byte is
					// missing, so callers must handle a null segment.
					return null;
				}
				// Example: with a 3-byte id the header is 3 base bytes plus 3 id bytes, 6 in all,
				// and the body starts after that.
				nodeId = com.lornetro.x3.comm.protocol.defs.CDefNode.validExtend_3(aTracer, aTraceThisConnOn, (byte)idByte1, (byte)idByte2, ext3Idx, (byte)(sbyte)aConnBuffer.getByteAfterReadOffset(5));
				headerSize += 3;
			}
			// May yield null for an id with no definition; the trace and try blocks below handle
			// that case.
			CDefNode cDefNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode(aTracer, nodeId);
			// A missing definition forces the trace whenever this connection's tracing is on,
			// whatever the level, and the raw available bytes are dumped with it.
			if (aTraceThisConnOn && (aTracer.traceLevelFilter(10) || cDefNode == null))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGNODE);
				cTraceBuffer.appendDescr(LIB_STREAMLEN, availableBytes);
				cTraceBuffer.appendDescr(LIB_FULLNODEID, new string[] { CIntFacilities.int2HexaInString(nodeId) });
				cTraceBuffer.appendDescr(LIB_NODEID, new string[] { cDefNode != null ? cDefNode.getIdInString() : "DefNode not avalaible ???" });
				cTraceBuffer.appendDescr(LIB_HEADERSIZE, headerSize);
				cTraceBuffer.appendDescr(LIB_COMPLETESIZE, completeSize);
				cTraceBuffer.appendDescr(LIB_LENTOREAD, lenToRead);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				if (cDefNode == null)
				{
					aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, aConnBuffer.dumpAvailableBytes());
				}
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Any failure while building the segment, including from the constructors, is wrapped
			// as CCommException code 5.
			try
			{
				if (cDefNode == null)
				{
					// An unknown node id falls back to the definition found under id 16777215
					// (0xFFFFFF, the largest 3-byte value). If that lookup also yields null, the
					// dereference below fails and is rethrown as code 5.
					cDefNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode(aTracer, 16777215);
				}
				if (cDefNode.hasDefinitionExtends())
				{
					// Both node classes get the header and complete sizes rather than the buffer
					// itself.
					return new CSegmentNodeExtended(aTracer, aTraceThisConnOn, aRemoteProtocolNum, cDefNode, headerSize, completeSize);
				}
				return new CSegmentNode(aTracer, aTraceThisConnOn, aRemoteProtocolNum, cDefNode, headerSize, completeSize);
			}
			catch (global::System.Exception e)
			{
				throw new CCommException(CCommException.CANT_READ, e, "Can't build segmentNode.");
			}
		}

		/// <summary>
		/// Traces the previous segment number and stream length, then hands the raw bytes to the
		/// byte-array overload, which does all parsing and exception wrapping.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			70,
			97,
			67,
			142,
			104,
			109,
			111,
			115,
			111,
			200
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentAction(ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, long aNumPreviousSegment)
		{
			// aNumPreviousSegment reaches only this trace.
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
				cTraceBuffer.appendDescr("NumPreviousSegment", aNumPreviousSegment);
				cTraceBuffer.appendDescr("StreamLen", aConnBuffer.getAvailableBytes());
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Passes the raw buffer with its read offset, so parsing starts at the first unread
			// byte and sees at most the available bytes.
			return buildSegmentAction(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aConnBuffer.getBuffer(), aConnBuffer.getReadOffset(), aConnBuffer.getAvailableBytes());
		}

		/// <summary>
		/// Builds a binary segment without parsing any bytes; the buffer is only read for the
		/// available-byte count in the trace.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			48,
			161,
			67,
			136,
			142,
			104,
			109,
			110,
			110,
			111,
			111,
			232,
			69
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentBinary(ITracer aTracer, bool aTraceThisConnOn, CConnectionBuffer aConnBuffer, long aNumPreviousSegment, int aSizeOfReadSeg)
		{
			int availableBytes = aConnBuffer.getAvailableBytes();
			// availableBytes is read for the trace only; it plays no part in the segment's size.
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildSegmentBinary");
				cTraceBuffer.appendDescr("NumPreviousSegment", aNumPreviousSegment);
				cTraceBuffer.appendDescr("StreamLen", availableBytes);
				cTraceBuffer.appendDescr("CompleteSize", aSizeOfReadSeg);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			// The segment size comes from the caller's aSizeOfReadSeg, not from the buffer
			// contents.
			return new CSegmentBinary(aTracer, aTraceThisConnOn, aSizeOfReadSeg);
		}

		/// <summary>
		/// Builds a launch segment with no size; aSizeOfReadSeg and the buffer appear only in the
		/// trace.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			32,
			97,
			67,
			145,
			104,
			109,
			110,
			115,
			111,
			111,
			168
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentLaunch(ITracer aTracer, bool aTraceThisConnOn, CConnectionBuffer aConnBuffer, long aNumPreviousSegment, int aSizeOfReadSeg)
		{
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildSegmentLaunch");
				cTraceBuffer.appendDescr("NumPreviousSegment", aNumPreviousSegment);
				cTraceBuffer.appendDescr("StreamLen", aConnBuffer.getAvailableBytes());
				cTraceBuffer.appendDescr("CompleteSize", aSizeOfReadSeg);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return new CSegmentLaunch(aTracer, aTraceThisConnOn);
		}

		/// <summary>
		/// Builds a line segment the same way as the launch builder: the size and buffer are traced
		/// but not given to the constructor.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			39,
			65,
			67,
			145,
			104,
			109,
			110,
			115,
			111,
			111,
			168
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentLine(ITracer aTracer, bool aTraceThisConnOn, CConnectionBuffer aConnBuffer, long aNumPreviousSegment, int aSizeOfReadSeg)
		{
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildSegmentLine");
				cTraceBuffer.appendDescr("NumPreviousSegment", aNumPreviousSegment);
				cTraceBuffer.appendDescr("StreamLen", aConnBuffer.getAvailableBytes());
				cTraceBuffer.appendDescr("CompleteSize", aSizeOfReadSeg);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return new CSegmentLine(aTracer, aTraceThisConnOn);
		}

		/// <summary>
		/// Builds a flow segment sized to the unread bytes, without parsing them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			26,
			161,
			67,
			168,
			142,
			104,
			109,
			110,
			110,
			111,
			200
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		private static CSegment buildSegmentFlow(ITracer aTracer, bool aTraceThisConnOn, CConnectionBuffer aConnBuffer, long aNumPreviousSegment)
		{
			int availableBytes = aConnBuffer.getAvailableBytes();
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildSegmentFlow");
				cTraceBuffer.appendDescr("NumPreviousSegment", aNumPreviousSegment);
				cTraceBuffer.appendDescr("StreamLen", availableBytes);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			// A flow segment takes every byte currently available as its size.
			return new CSegmentFlow(aTracer, aTraceThisConnOn, availableBytes);
		}

		/// <summary>
		/// Parses an action segment from aLong bytes of aBuffer starting at aOffset. It measures
		/// the IST-data stream, checks that the 2-byte length and 2-byte action id follow it,
		/// builds the IST data, then looks up the action definition. Length shortfalls leave as
		/// LENGTH_ERROR; all other failures are rewrapped as CANT_READ with the cause kept.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			103,
			161,
			67,
			142,
			104,
			141,
			111,
			111,
			200,
			138,
			byte.MaxValue,
			43,
			70,
			205,
			133,
			179,
			239,
			71,
			134,
			243,
			70,
			147,
			145,
			105,
			110,
			111,
			111,
			112,
			112,
			233,
			71,
			144,
			228,
			71,
			205,
			141,
			142,
			105,
			110,
			112,
			112,
			112,
			169,
			246,
			69,
			142,
			214,
			244,
			77,
			158,
			131
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal static CSegmentAction buildSegmentAction(ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, byte[] aBuffer, int aOffset, int aLong)
		{
			if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
				cTraceBuffer.appendDescr("Long", aLong);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				// CCommException is a java.lang exception in this runtime, so the code 200 exception
				// thrown here is also caught below and rewrapped as code 5; code 12 (not all bytes
				// there yet) goes to the caller as is, so that it waits for more bytes.
				if (aLong < SEGACT_HEADER_BASE_SIZE)
				{
					throw new CCommException(200, new java.lang.StringBuilder().append("StreamLen [").append(aLong).append("] < SEGACT_HEADER_BASE_SIZE [").append(SEGACT_HEADER_BASE_SIZE)
						.append("]")
						.toString());
				}
				// getStreamSize measures the IST-data stream at the start of the bytes for the
				// given protocol; the length checks below depend on its result.
				int streamSize = CStructIstDatas.getStreamSize(aBuffer, aOffset, aLong, aRemoteProtocolNum);
				// A negative stream size means the IST-data part itself is incomplete.
				if (streamSize < 0)
				{
					throw new CCommException(CCommException.LENGTH_ERROR, LIB_NOTENOUGHTBYTES_RE);
				}
				// Action layout: an IST-data stream of streamSize bytes, then a 2-byte length,
				// then a 2-byte action id. Example: streamSize 10 needs at least 10 + 2 + 2 = 14
				// bytes.
				int headerSize = streamSize + SEGACT_HEADER_LONG_SIZE + SEGACT_HEADER_ACTION_SIZE;
				// Example: aLong 12 with streamSize 10 falls short of 14 and throws LENGTH_ERROR.
				if (aLong < headerSize)
				{
					throw new CCommException(CCommException.LENGTH_ERROR, LIB_NOTENOUGHTBYTES_AH);
				}
				// The action id sits after the stream and the length field; with streamSize 10 it
				// is read at aOffset + 12.
				int actionId = CBytesFacilities.bytesToShort(aBuffer, aOffset + streamSize + SEGACT_HEADER_LONG_SIZE);
				
				if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
				{
					CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
					cTraceBuffer.appendDescr("HeaderSize", headerSize);
					cTraceBuffer.appendDescr("SizeOfResu", streamSize);
					cTraceBuffer.appendDescr("ActionId", actionId);
					aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
					aTracer.pushTraceBuffer(cTraceBuffer);
				}
				// The IST data covers the first streamSize bytes from aOffset; the protocol number
				// is passed in two argument positions.
				CStructIstDatas cStructIstDatas = new CStructIstDatas(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aBuffer, aOffset, streamSize, aRemoteProtocolNum);
				// The 2-byte length after the stream counts the bytes that follow it. Example:
				// streamSize 10 and length 6 give a complete size of 10 + 2 + 6 = 18.
				int actionSegDataSize = CBytesFacilities.bytesToShort(aBuffer, aOffset + streamSize);
				int completeSize = streamSize + SEGACT_HEADER_LONG_SIZE + actionSegDataSize;
				if (aTraceThisConnOn && aTracer.traceLevelFilter(10))
				{
					CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
					cTraceBuffer.appendDescr("ActionSegDataSize", actionSegDataSize);
					cTraceBuffer.appendDescr("wCompleteSize", completeSize);
					aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
					aTracer.pushTraceBuffer(cTraceBuffer);
				}
				// Null is allowed here; the null check on the next condition keeps
				// hasDefinitionExtends from being called on it.
				CDefAction cDefAction = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, actionId);
				// An action without a definition still yields a plain CSegmentAction with a null
				// definition, unlike nodes, which fall back to a default.
				if (cDefAction != null && cDefAction.hasDefinitionExtends())
				{
					return new CSegmentActionExtended(aTracer, aTraceThisConnOn, aRemoteProtocolNum, actionId, cDefAction, cStructIstDatas, headerSize, completeSize);
				}
				return new CSegmentAction(aTracer, aTraceThisConnOn, aRemoteProtocolNum, actionId, cDefAction, cStructIstDatas, headerSize, completeSize);
			}
			catch (CCommException e) when (e.isWhy(CCommException.LENGTH_ERROR))
			{
				throw;
			}
			catch (global::System.Exception e)
			{
				throw new CCommException(CCommException.CANT_READ, e, "Can't build segmentAction.");
			}
		}

		/// <summary>
		/// Builds an action segment from an action id and IST data that already exist, without
		/// reading bytes. The constructors therefore get no header or complete size. The extended
		/// class is chosen only when a definition exists and has extends, and no exception wrapping
		/// is done here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			59,
			97,
			67,
			143,
			104,
			109,
			110,
			125,
			106,
			111,
			168,
			148,
			140,
			104,
			109,
			110,
			116,
			111,
			168,
			140,
			208
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CSegmentAction buildSegmentAction(ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, int aActionId, CStructIstDatas aIstDatas)
		{
			// Declared once and reused by both trace blocks; each block pops its own buffer and
			// pushes it back.
			CTraceBuffer cTraceBuffer;
			// This overload gates its traces on isTraceDebugOn instead of traceLevelFilter(10),
			// unlike the byte-parsing builders.
			if (aTraceThisConnOn && aTracer.isTraceDebugOn())
			{
				cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
				cTraceBuffer.appendDescr(LIB_ACTIONID, aActionId);
				// The first trace records whether the protocol definitions are loaded, together
				// with the IST data's own description.
				cTraceBuffer.appendDescr(LIB_DEFSISLOADED, com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).isLoaded());
				aIstDatas.addDescrInTB(cTraceBuffer);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Same lookup as in the byte parser; a null result still yields a plain
			// CSegmentAction.
			CDefAction cDefAction = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, aActionId);
			if (aTraceThisConnOn && aTracer.isTraceDebugOn())
			{
				cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_BUILDSEGACT);
				cTraceBuffer.appendDescr(LIB_ACTIONID, aActionId);
				cTraceBuffer.appendDescr(LIB_HASDEF, cDefAction != null);
				aTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (cDefAction == null || !cDefAction.hasDefinitionExtends())
			{
				return new CSegmentAction(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aActionId, cDefAction, aIstDatas);
			}
			return new CSegmentActionExtended(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aActionId, cDefAction, aIstDatas);
		}

		/// <summary>
		/// Instances hold no state; every builder is static.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(17)]
		public CFactoryOfSegment() : base()
		{
		}

		/// <summary>
		/// Entry point that dispatches on the segment kind. CCommException from a builder passes
		/// through unchanged; any other exception becomes CANT_READ carrying only its message text,
		/// without the cause.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			118,
			65,
			67,
			105,
			211,
			105,
			115,
			105,
			116,
			105,
			113,
			105,
			145,
			223,
			25,
			131,
			137,
			131
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new global::System.String[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal static CSegment buildSegment(ITracer aTracer, bool aTraceThisConnOn, ESegmentKind aKindOfReadSeg, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, long aNumPreviousSegment, int aSizeOfReadSeg)
		{
			try
			{
				// The kind checks run in a fixed order, so if a kind answered true to more than
				// one check, the first match would win.
				if (aKindOfReadSeg.isSegmentNode())
				{
					return buildSegmentNode(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aConnBuffer, aNumPreviousSegment);
				}
				if (aKindOfReadSeg.isSegmentAction())
				{
					return buildSegmentAction(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aConnBuffer, aNumPreviousSegment);
				}
				if (aKindOfReadSeg.isSegmentBinary())
				{
					return buildSegmentBinary(aTracer, aTraceThisConnOn, aConnBuffer, aNumPreviousSegment, aSizeOfReadSeg);
				}
				if (aKindOfReadSeg.isSegmentLaunch())
				{
					return buildSegmentLaunch(aTracer, aTraceThisConnOn, aConnBuffer, aNumPreviousSegment, aSizeOfReadSeg);
				}
				if (aKindOfReadSeg.isSegmentLine())
				{
					return buildSegmentLine(aTracer, aTraceThisConnOn, aConnBuffer, aNumPreviousSegment, aSizeOfReadSeg);
				}
				// Any kind not matched above is treated as a flow segment.
				return buildSegmentFlow(aTracer, aTraceThisConnOn, aConnBuffer, aNumPreviousSegment);
			}
			catch (CCommException)
			{
				throw;
			}
			catch (global::System.Exception e)
			{
				// Unlike the node and action builders, this wrapper keeps only the message, so the
				// original stack trace is lost.
				throw new CCommException(CCommException.CANT_READ, "Can't build segment. " + java.lang.Throwable.instancehelper_getMessage(e));
			}
		}

		/// <summary>
		/// Convenience overload that supplies fresh IST data and then goes through the id-based
		/// builder and its trace and lookup steps.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			63,
			65,
			67
		})]
		[ObsoleteAttribute]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CSegmentAction buildSegmentAction(ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, int aActionId)
		{
			// Builds the action over a new CStructIstDatas made from only the tracer and the
			// protocol number.
			return buildSegmentAction(aTracer, aTraceThisConnOn, aRemoteProtocolNum, aActionId, new CStructIstDatas(aTracer, aTraceThisConnOn, aRemoteProtocolNum));
		}

		/// <summary>
		/// Runs once before first use of the class and sets every label and size the builders read.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			139,
			139,
			139,
			139,
			139,
			139,
			139,
			139,
			171,
			139,
			139,
			139,
			139,
			139,
			171,
			235,
			69,
			231,
			69,
			231,
			69,
			231,
			69
		})]
		static CFactoryOfSegment()
		{
			LIB_ACTIONID = "ActionId";
			LIB_COMPLETESIZE = "CompleteSize";
			LIB_FULLNODEID = "FullNodeId";
			LIB_HASDEF = "HasDef";
			LIB_DEFSISLOADED = "DefsIsLoaded";
			LIB_HEADERSIZE = "HeaderSize";
			LIB_LENTOREAD = "LenToRead";
			LIB_METHOD_BUILDSEGACT = "buildSegmentAction";
			LIB_METHOD_BUILDSEGNODE = "buildSegmentNode";
			LIB_NODEID = "NodeId";
			LIB_NOTENOUGHTBYTES_HI = " Not enoutgh bytes: base_header incomplete (less than 3 bytes).";
			LIB_NOTENOUGHTBYTES_AH = " Not enoutgh bytes: miss lg and actionid, only resu";
			LIB_NOTENOUGHTBYTES_BH = " Not enoutgh bytes: miss nodeid, only base_header";
			LIB_NOTENOUGHTBYTES_RE = " Not enoutgh bytes: resu not complete";
			LIB_NOTENOUGHTBYTES_SE = " Not enoutgh bytes: miss third byte of nodeid";
			LIB_STREAMLEN = "StreamLen";
			// With these values an action needs at least 5 bytes to start and streamSize + 4 bytes
			// for its header.
			SEGACT_HEADER_ACTION_SIZE = 2;
			SEGACT_HEADER_BASE_SIZE = 5;
			SEGACT_HEADER_LONG_SIZE = 2;
			// Matches the node header layout: one byte, then the 2-byte body length.
			SEGNODE_HEADER_BASE_SIZE = 3;
		}
	}
}
