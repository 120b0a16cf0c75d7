/*
 * Reads and writes a node segment whose definition carries extends. After the base node bytes and
 * any arguments are read, further incoming bytes go to a list of extend sub-nodes, one extend at a
 * time, and the segment grows to hold them. The extends list is built from the node definition at
 * construction and is used by reading, serialization, XML output and every description and trace
 * writer, each of which combines the base output with the extends' part. Ready state moves to 1
 * while bytes are being taken and to 2 once the list reports all extends loaded.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using ikvm.extensions;
using java.util;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;
using com.lornetro.util;
using java.lang;
using StringBuilder = java.lang.StringBuilder;
using evtarix.x3.comm.protocol;


namespace com.lornetro.x3.comm.protocol
{
	
	[Implements(new System.String[]{"evtarix.x3.comm.protocol.ISegmentComplete"})]
	public partial class CSegmentNodeExtended:CSegmentNode,ISegmentComplete
	{
		
		// Labels used when describing and tracing this segment; the new modifier hides any
		// inherited member with the same name.
		internal new const string IDX_LIB = "ExtendIdx";
        internal new const string LABEL_IS_LOADED = "isLoaded";
        internal new const string NB_EXTEND_LIB = "NbExtends";
        internal new const string TYPE_LIB = "ExtendType";
		// Extend sub-nodes built from the node definition; dispose sets this to null.
		private CNodeListOfExtends pNodeExtends;
		// Extra length that getCompleteSize2 adds to the base size; it stays 0 unless
		// setSizeExtends is called.
		private int sizeExtends;
		
		[LineNumberTable(313)]
		public virtual CNodeExtend getNodeExtend(int aIdx)
		{
            return pNodeExtends.getExtend(aIdx);
		}
		
		// Convenience constructor: tracing on, remote protocol 0, header size taken from the
		// definition and complete size 0.
		[LineNumberTable(new byte[]{159, 119, 98, 116}), MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentNodeExtended(ITracer aTracer, CDefNode aDefNode):this(aTracer, true, 0, aDefNode, aDefNode.getHeaderSize(), 
			0)
		{
		}

		// Same as the node constructor, plus the list of extends built from the definition; nodes
		// carry no action id, so -1 is passed for it.
		public CSegmentNodeExtended(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, CDefNode aDefNode, int aHeaderSize, int aCompleteSize)
			: base(aTracer, aTraceThisSegmentOn, aRemoteProtocolNum, aDefNode, aHeaderSize, aCompleteSize)
		{
			sizeExtends = 0;
			pNodeExtends = new CNodeListOfExtends(aTracer, aTraceThisSegmentOn, this, aDefNode.getDefinitionExtends(), aRemoteProtocolNum, -1);
		}
		
		[LineNumberTable(new byte[]{159, 111, 98, 106, 127, 2, 120, 110}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrFullInTB(CTraceBuffer aTB, int aDescrLevel)
		{
			base.addDescrFullInTB(aTB, aDescrLevel);
			aTB.appendDescr(CSegmentNodeExtended.LABEL_NODE_WHAT, new System.String[]{ pNodeDefinition.getCliDescription() });
			aTB.appendDescr(CSegmentNodeExtended.NB_EXTEND_LIB, pNodeExtends.size());
			pNodeExtends.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(new byte[]{159, 45, 98, 104})]
		public virtual void  setSizeExtends(int sizeExtends)
		{
			this.sizeExtends = sizeExtends;
		}
		
		// Only the first extend not yet loaded reads on each call, so a caller with more bytes
		// must call again. Its load returns the offset where it stopped, and the difference from
		// offset is the count taken. For example, offset 10 and an end of 14 give 4 bytes; these
		// enlarge the segment, are appended to its own stream and are returned. With no extend
		// left, or none consumed, 0 is returned.
		[LineNumberTable(new byte[]
			{
				159, 87, 162, 109, 163, 135, 173, 165, 133, 104, 
				139, 133, 200, 124, 110, 110, 121, 111, 116, 125, 
				113, 238, 69, 110, 136
			}), Throws(new System.String[]{"com.lornetro.x3.comm.util.CCommException"}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int addStreamExtends(byte[] stream, int offset, int len, int protocolVersion)
		{
            CNodeExtend nodeExtend = pNodeExtends.findFirstToLoad();
			int lenRead = 0;
			if (nodeExtend != null)
			{
                int endOffset = nodeExtend.load(stream, offset, len, protocolVersion);
				int dif = endOffset - offset;
				if (dif > 0)
				{
					extendSize(dif);
					base.addStream(stream, offset, dif);
					lenRead += dif;
					setReadyState(1);
				}
				// Traces only when this segment's tracing and the tracer's buffer are both on; the
				// buffer is taken from the tracer and handed back after use.
				if (this.pTraceThisSegmentOn && pTracer.isTraceBufferOn())
				{
                    CTraceBuffer tb = pTracer.popTraceBuffer();
					tb.appendMethodName("addStream");
                    tb.append((dif <= 0)?CSegmentNode.NO_USED_BYTES_LIB:CSegmentNode.USED_BYTES_LIB);
					tb.appendDescr(CSegmentNode.NB_READ_BYTES_LIB, dif);
					tb.appendDescr(IDX_LIB, nodeExtend.getIdx());
                    tb.appendDescr(TYPE_LIB, new System.String[]{nodeExtend.getTypeInString()});
					pTracer.trace(this, 9, tb);
					pTracer.pushTraceBuffer(tb);
				}
			}
			// Checked even when nothing was read on this call, so a segment whose extends are all
			// loaded still reaches state 2.
			if (pNodeExtends.isLoaded())
			{
				setReadyState(2);
			}
			return lenRead;
		}
		
		// The null check makes this false after dispose; otherwise it is true only when the list
		// holds at least one extend.
		[LineNumberTable(351), MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool hasExtends() {
            return pNodeExtends != null && getNbExtends() > 0;
		}
		
		// Initial capacity for the builder that getDescr creates.
		[LineNumberTable(298)]
        public override int getLenOfDescr()
		{
            return 128;
		}
		
		[LineNumberTable(new byte[]{159, 107, 98, 105, 119, 119, 110}), MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, CSegmentNodeExtended.NB_EXTEND_LIB, pNodeExtends.size());
            CStringFacilities.addInStringDescr(aSB, CSegmentNodeExtended.LABEL_IS_LOADED, pNodeExtends.isLoaded());
			pNodeExtends.addDescrInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(306), MethodImpl(MethodImplOptions.NoInlining)]
		internal override int  getNbExtends()
		{
			return pNodeExtends.size();
		}
		
		[LineNumberTable(new byte[]{159, 133, 162, 103, 104}), MethodImpl(MethodImplOptions.NoInlining)]
        public override void dispose()
		{
			base.dispose();
			pNodeExtends = null;
		}
		
		// Unlike addDescrFullInTB, the definition's CLI description comes last here, after the
		// extends.
		[LineNumberTable(new byte[]{159, 116, 162, 105, 119, 110, 109, 38, 134}), MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrFullInSB(StringBuilder aSB)
		{
			base.addDescrFullInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, CSegmentNodeExtended.NB_EXTEND_LIB, pNodeExtends.size());
			pNodeExtends.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, CSegmentNode.LABEL_NODE_WHAT, pNodeDefinition.getCliDescription());
			return aSB;
		}
		
		[LineNumberTable(new byte[]{159, 103, 162, 105, 120, 120, 110}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(CSegmentNodeExtended.NB_EXTEND_LIB, pNodeExtends.size());
            aTB.appendDescr(CSegmentNodeExtended.LABEL_IS_LOADED, pNodeExtends.isLoaded());
			pNodeExtends.addDescrInTB(aTB);
			return aTB;
		}
		
		[LineNumberTable(new byte[]{159, 98, 98, 105, 120, 110}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrMiniInTB(CTraceBuffer aTB)
		{
			base.addDescrMiniInTB(aTB);
			aTB.appendDescr(CSegmentNodeExtended.NB_EXTEND_LIB, pNodeExtends.size());
			pNodeExtends.addDescrInTB(aTB);
			return aTB;
		}
		
		// Routes bytes by phase. While the segment is empty or shorter than its complete size, the
		// base node reads them, and arguments are loaded once the node is complete. After that,
		// every call goes to the extends. For example, with a complete size of 12 and 12 bytes
		// held, the next call reaches addStreamExtends. The count of bytes taken is returned.
		[LineNumberTable(new byte[]
			{
				159, 95, 130, 227, 70, 151, 139, 113, 237, 72, 
				234, 69, 145
			}), Throws(new System.String[]{"com.lornetro.x3.comm.util.CCommException"}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override int  addStream(byte[] aStream, int aOffset, int aLen)
		{
            int lenRead = 0;
			if (isEmpty() || getSize() < getCompleteSize())
			{
                lenRead = base.addStream(aStream, aOffset, aLen);
				if (isComplete() && hasArgs())
				{
					loadArgs(pRemoteProtocolNum);
				}
				setReadyState(1);
			}
			else
			{
				lenRead = addStreamExtends(aStream, aOffset, aLen, getRemoteProtocolNum());
			}
			return lenRead;
		}
		
		// The extends' XML is written before the base value.
		[LineNumberTable(new byte[]{159, 75, 162, 105, 174, 137}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override StringBuilder addXmlValueInSB(StringBuilder aSB)
		{
			if (hasExtends())
			{
                pNodeExtends.addXmlViewInSB(aSB);
			}
			base.addXmlValueInSB(aSB);
			return aSB;
		}
		
		// Base complete size plus the length set through setSizeExtends, so 20 and 6 give 26.
		[LineNumberTable(new byte[]{159, 72, 130, 136, 106}), MethodImpl(MethodImplOptions.NoInlining)]
		public override int  getCompleteSize2()
		{
			int len = base.getCompleteSize2();
            len += sizeExtends;
			return len;
		}
		
		[LineNumberTable(290)]
		public override System.String getDescr()
		{
			return addDescrInSB(new StringBuilder(getLenOfDescr())).toString();
		}
		
		// Same lookup as getNodeExtend, cast to CNodeExtendResu; an extend of another type raises
		// InvalidCastException.
		[LineNumberTable(321)]
		public virtual CNodeExtendResu getNodeExtendResu(int aIdx)
		{
            return (CNodeExtendResu)pNodeExtends.getExtend(aIdx);
		}
		
		[LineNumberTable(new byte[]{159, 60, 98, 136, 105, 175}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override int  getSerializedLength()
		{
			int len = base.getSerializedLength();
			if (hasExtends())
			{
                len += pNodeExtends.getSerializedLength();
			}
			return len;
		}
		
		[LineNumberTable(339)]
		public virtual int  getSizeExtends()
		{
			return sizeExtends;
		}
		
		// The extends are written into pStream right after the base bytes, starting at the length
		// the base returned. Their call returns the new total, which is traced and returned.
		[LineNumberTable(new byte[]{159, 52, 162, 136, 105, 148, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override int  serialize()
		{
			int len = base.serialize();
			if (hasExtends())
			{
				len = pNodeExtends.serialize(pStream, len);
			}
			traceSerialize(CSegmentNode.LIB_WHEN_AFTER_EXTS, len);
			return len;
		}
		
		// Throws ERR_ARG_PROTOCOL when the definition gave no extends, reporting the segment class
		// name and how many values were passed. Otherwise it hands the values and the remote
		// protocol number to the extends list.
		[LineNumberTable(new byte[]
			{
				159, 48, 98, 105, 103, 109, 119, 114, 180, 117
			}), Throws(new System.String[]{"com.lornetro.x3.comm.util.CCommException"}), Signature("(Ljava/util/ArrayList<Ljava/lang/Object;>;)V"), 
			MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setExtendsValues(ArrayList aExtendsValues)
		{
			if (!hasExtends())
			{
                StringBuilder sb = new StringBuilder();
                sb.append("No Extends to set : verify the definition of the segment.");
                CStringFacilities.addInStringDescr(sb, "SegmentTyp", this.getClass().getSimpleName());
                CStringFacilities.addInStringDescr(sb, "NbReceivedArgsValues", aExtendsValues.size());
                throw new CCommException(CCommException.ERR_ARG_PROTOCOL, sb.toString());
			}
            pNodeExtends.setExtendsValues(aExtendsValues, getRemoteProtocolNum());
            return;
		}
	}
}
