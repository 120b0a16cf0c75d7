/*
 * Reads a node segment header and creates the matching segment, from either a connection buffer or
 * an input stream. Both variants read a two-byte length at positions 1 and 2, then pass the id
 * bytes starting at position 3 through the CDefNode.validExtend checks. These checks decide
 * whether the id spans two or three bytes and produce the full node id. That id is looked up in
 * the remote protocol's definitions, with a fixed fallback id when nothing is found. A
 * CSegmentNodeExtended is built when the definition has extends, otherwise a plain CSegmentNode,
 * and failures surface as CCommException.
 */
using System;

using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.util;

using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.protocol.defs;
using evtarix.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
public class CSegmentNodeFactory: CSegmentFactory
{
	
	[LineNumberTable(new byte[]{159, 135, 98, 106})]
	public CSegmentNodeFactory(ITracer aTracer):base(aTracer)
	{
	}
	
	/// <summary>
	/// Reads header fields from the buffer at fixed positions 1 to 5. It throws LENGTH_ERROR when
	/// fewer bytes than the base header size are available, or fewer than five can be read. It
	/// returns null when an extended id needs a sixth byte. aNumPreviousSeg appears only in the
	/// trace.
	/// </summary>
	[LineNumberTable(new byte[]
        {
            159, 133, 161, 67, 136, 150, 109, 109, 111, 110, 
            116, 237, 73, 137, 243, 69, 135, 202, 231, 70, 
            235, 87, 213, 153, 110, 110, 110, 112, 112, 117, 
            206, 179, 228, 69, 139, 113, 100, 102, 167, 139, 
            117, 100, 102, 231, 81, 133, 101, 234, 75, 169, 
            153, 110, 110, 110, 112, 112, 117, 174, 131, 125, 
            197, 155, 157, 110, 110, 111, 126, 127, 10, 111, 
            112, 112, 149, 101, 185, 238, 70, 165, 190, 138, 
            215, 191, 18, 131
        }), Throws(new System.String[]{"com.lornetro.x3.comm.util.CCommException"}), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override CSegment  newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
	{
		bool tTraceThisSegOn = aTraceThisConnOn;
		int availableBytes = aConnBuffer.getAvailableBytes();
		if (tTraceThisSegOn && pTracer.traceLevelFilter(9))
		{
            CTraceBuffer tTB = pTracer.popTraceBuffer();
			tTB.appendMethodName(CSegmentFactory.LIB_METHOD_NEWSEG);
			tTB.appendDescr(CSegmentFactory.LIB_NUM_PREV, aNumPreviousSeg);
			tTB.appendDescr(CSegmentFactory.LIB_STREAMLEN, availableBytes);
			pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, tTB);
			pTracer.pushTraceBuffer(tTB);
		}
		if (availableBytes < CSegmentFactory.SEGNODE_HEADER_BASE_SIZE)
		{
            throw new CCommException(CCommException.LENGTH_ERROR, CSegmentFactory.LIB_NOTENOUGHTBYTES_HI);
		}
        
        // read fullNodeId
		int lenOfHeader = CSegmentFactory.SEGNODE_HEADER_BASE_SIZE;
        // The value at position 1 is added to the base header size to give completeSize; a value
        // of 20 gives the base size plus 20.
        int offset = aConnBuffer.getShortAfterReadOffset(1);
		int completeSize = lenOfHeader + offset;
		int lenToRead = aConnBuffer.limitLenToRead(completeSize);
		// Bytes 3 and 4 are read below, so at least five readable bytes are required.
		if (lenToRead < 5)
		{
			if (tTraceThisSegOn && pTracer.traceLevelFilter(9))
			{
                CTraceBuffer tTB = pTracer.popTraceBuffer();
				tTB.appendMethodName(CSegmentFactory.LIB_METHOD_NEWSEG);
				tTB.append(CSegmentFactory.LIB_NOTENOUGHTBYTES_BH);
				tTB.appendDescr(CSegmentFactory.LIB_COMPLETESIZE, completeSize);
				tTB.appendDescr(CSegmentFactory.LIB_LENTOREAD, lenToRead);
				pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, tTB);
				pTracer.pushTraceBuffer(tTB);
			}
			throw new CCommException(CCommException.LENGTH_ERROR, CSegmentFactory.LIB_NOTENOUGHTBYTES_BH);
		}
		int preFullNodeId = 0;
		
        // first byte (could be the msb of id or extend byte)
        sbyte idByte1 = (sbyte) aConnBuffer.getByteAfterReadOffset(3);
		// A negative result marks position 3 as an extend byte and its magnitude is kept as
		// extend1, so -2 gives 2; a non-negative result leaves extend1 at 0.
		int check = CDefNode.validExtend_1(pTracer, tTraceThisSegOn, (byte) idByte1);
		int extend1 = 0;
		if (check < 0)
		{
			extend1 = check * - 1;
		}
		
		// second byte (could be the case of 2 extends and also could be the msb of id)
        sbyte idByte2 = (sbyte) aConnBuffer.getByteAfterReadOffset(4);
		// Position 4 is judged together with position 3 and extend1. A negative result again sets
		// extend2; otherwise the result is taken as the node id.
		check = CDefNode.validExtend_2(pTracer, tTraceThisSegOn, (byte) idByte1, extend1, (byte) idByte2);
		int extend2 = 0;
		if (check < 0)
		{
			extend2 = check * - 1;
		}

        
		// Two id bytes make the header grow by 2; with extend2 set, a third id byte at position 5
		// is read and the header grows by 3.
		if (extend2 == 0)
		{
			preFullNodeId = check;
			lenOfHeader += 2;
		}
		else
		{
			// Too few bytes for the third id byte make the method return null rather than throw,
			// unlike the two shorter checks above.
			if (lenToRead < 6)
			{
				if (tTraceThisSegOn && pTracer.traceLevelFilter(10))
				{
					CTraceBuffer tTB = pTracer.popTraceBuffer();
					tTB.appendMethodName(CSegmentFactory.LIB_METHOD_NEWSEG);
					tTB.append(CSegmentFactory.LIB_NOTENOUGHTBYTES_SE);
					tTB.appendDescr(CSegmentFactory.LIB_COMPLETESIZE, completeSize);
					tTB.appendDescr(CSegmentFactory.LIB_LENTOREAD, lenToRead);
					pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, tTB);
					pTracer.pushTraceBuffer(tTB);
				}
				return null;
			}

            sbyte idByte3 = (sbyte) aConnBuffer.getByteAfterReadOffset(5);
			preFullNodeId = CDefNode.validExtend_3(pTracer, tTraceThisSegOn, (byte) idByte1, (byte) idByte2, extend2, (byte) idByte3);
			lenOfHeader += 3;
		}

        // fullNodeId
		CDefNode defNode = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode(pTracer,
                preFullNodeId);
		// Traces at level 10, or whenever the lookup failed while segment tracing is on; a failed
		// lookup also dumps the available bytes.
		if (tTraceThisSegOn && (pTracer.traceLevelFilter(10) || defNode == null))
		{
            CTraceBuffer sb = pTracer.popTraceBuffer();
			sb.appendMethodName(CSegmentFactory.LIB_METHOD_NEWSEG);
			sb.appendDescr(CSegmentFactory.LIB_STREAMLEN, availableBytes);
			sb.appendDescr(CSegmentFactory.LIB_FULLNODEID, new System.String[]{CIntFacilities.int2HexaInString(preFullNodeId)});
			sb.appendDescr(CSegmentFactory.LIB_NODEID, new System.String[]{defNode == null?"DefNode not avalaible ???":defNode.getIdInString()});
			sb.appendDescr(CSegmentFactory.LIB_HEADERSIZE, lenOfHeader);
			sb.appendDescr(CSegmentFactory.LIB_COMPLETESIZE, completeSize);
			sb.appendDescr(CSegmentFactory.LIB_LENTOREAD, lenToRead);
			pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, sb);
			if (defNode == null)
			{
				pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, aConnBuffer.dumpAvailableBytes());
			}
			pTracer.pushTraceBuffer(sb);
		}

        // Build CSegmentNode from defNode and fulNodeId
		try
		{
			// An unknown id falls back to the definition found under a fixed id. If that lookup
			// also yields null, the call on defNode below throws and is reported as CANT_READ.
			if (defNode == null)
			{
				defNode = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode(pTracer,16777215);
			}
			// Definitions with extends need the extended segment, so that bytes past the complete
			// size are routed to the extends.
			if (defNode.hasDefinitionExtends())
			{
				return new CSegmentNodeExtended(pTracer, tTraceThisSegOn, aRemoteProtocolNum, defNode, lenOfHeader, completeSize);
			}
            return new CSegmentNode(pTracer, tTraceThisSegOn, aRemoteProtocolNum, defNode, lenOfHeader, completeSize);
		}
		catch (Exception e)
		{
			throw new CCommException(CCommException.CANT_READ, e, "Can't build segmentNode.");
		}
	}

    /// <summary>
    /// Stream variant of the same parse. Bytes are consumed as they are read, without the
    /// availability checks or null return of the buffer variant. Each header byte read is kept in
    /// bufferIn: position 0, the two length bytes, and the two or three id bytes. Any
    /// java.lang.Exception raised while reading or building is rethrown as a CANT_READ
    /// CCommException.
    /// </summary>
    [LineNumberTable(new byte[]
        {
            159, 83, 161, 67, 135, 135, 214, 105, 121, 47, 
            201, 138, 199, 228, 70, 108, 111, 113, 100, 102, 
            167, 108, 143, 117, 100, 102, 231, 71, 133, 101, 
            231, 72, 108, 143, 119, 197, 251, 69, 165, 158, 
            100, 138, 215, 149, 105, 159, 28, 131, 159, 8, 
            99
        }), Throws(new System.String[]{"com.lornetro.x3.comm.util.CCommException"}), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override CSegment  newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			bool tTraceThisSegOn = aTraceThisConnOn;
			try
			{
	            // read fullNodeId
	            ArrayList bufferIn = new ArrayList();
				int lenOfHeader = CSegmentFactory.SEGNODE_HEADER_BASE_SIZE;
	            bufferIn.add(java.lang.Byte.valueOf(CSegmentFactory.readByte(aConnBuffer, 1)[0]));
				byte[] off = CSegmentFactory.readByte(aConnBuffer, 2);
				foreach (byte b in off)
				{
					bufferIn.add(java.lang.Byte.valueOf(b));
				}
				// The two length bytes become the size past the base header, which is added to
				// form completeSize.
				int offset = CBytesFacilities.bytesToShort(off, 0);
				int completeSize = lenOfHeader + offset;
				int preFullNodeId = 0;
	            
	            // first byte (could be the msb of id or extend byte)
	            sbyte idByte1 = (sbyte)CSegmentFactory.readByte(aConnBuffer, 1)[0];
				bufferIn.add(java.lang.Byte.valueOf((byte) idByte1));
				int check = CDefNode.validExtend_1(pTracer, tTraceThisSegOn, (byte) idByte1);
				int extend1 = 0;
				if (check < 0)
				{
					extend1 = check * - 1;
				}
	
	            // second byte (could be the case of 2 extends and also could be the msb of id)
	            sbyte idByte2 = (sbyte)CSegmentFactory.readByte(aConnBuffer, 1)[0];
				bufferIn.add(java.lang.Byte.valueOf((byte) idByte2));
				check = CDefNode.validExtend_2(pTracer, tTraceThisSegOn, (byte) idByte1, extend1, (byte) idByte2);
				int extend2 = 0;
				if (check < 0)
				{
					extend2 = check * - 1;
				}
				
				if (extend2 == 0)
				{
					preFullNodeId = check;
					lenOfHeader += 2;
				}
				else
				{
					sbyte idByte3 = (sbyte)CSegmentFactory.readByte(aConnBuffer, 1)[0];
					bufferIn.add(java.lang.Byte.valueOf((byte) idByte3));
					preFullNodeId = CDefNode.validExtend_3(pTracer, tTraceThisSegOn, (byte) idByte1, (byte) idByte2, extend2, (byte)idByte3);
					lenOfHeader += 3;
				}
	
	            // fullNodeId
				CDefNode defNode = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode( pTracer, preFullNodeId);
	
	            // Build CSegmentNode from defNode and fulNodeId
				try
				{
					if (defNode == null)
					{
						defNode = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findNode(pTracer,
	                            16777215);
					}
					CSegmentNode segNode = null;
					if (defNode.hasDefinitionExtends())
					{
						segNode = new CSegmentNodeExtended(pTracer, tTraceThisSegOn, aRemoteProtocolNum, defNode,
	                            lenOfHeader, completeSize);
					}
					else
					{
						segNode = new CSegmentNode(pTracer, tTraceThisSegOn, aRemoteProtocolNum, defNode, lenOfHeader, 
							completeSize);
					}
	                // The new segment receives the header bytes already consumed from the stream,
	                // in read order, before it is returned.
	                segNode.addStream((List)bufferIn);
					return segNode;
				}
				catch (Exception e)
				{
	                throw new CCommException(CCommException.CANT_READ, e, "Can't build segmentNode.");
				}
			}
			catch (java.lang.Exception ex)
			{
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}
}
}
