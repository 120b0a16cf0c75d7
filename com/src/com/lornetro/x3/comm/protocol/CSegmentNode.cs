/*
 * Represents one protocol node as a segment built from a node definition, used both for writing
 * and for reading. To write, getStream() serializes the node on first use: a two-byte length, the
 * definition's id bytes, then the argument list. To read, addStream() takes incoming bytes only up
 * to the node's complete size, marks the node ready once that size is reached, and then decodes
 * the arguments from the collected stream starting at the header size. Shared state is the base
 * class's pStream, pListOfArgs and pHeaderSize. getSerializedLength() must run before the length
 * is written, because serialize() reads the length it stores. The remaining methods produce trace,
 * text and XML views of the same data.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol;
using java.lang;

namespace com.lornetro.x3.comm.protocol
{
    public partial class CSegmentNode : CSegmentArgs, ITraceDescriber, ISegmentComplete
    {
        /// <summary>
        /// Used for nodes built to be sent: tracing is on, the remote protocol number is 0, the
        /// arguments start right after the definition's header size, and the complete size is 0
        /// because nothing is read into this node.
        /// </summary>
        public CSegmentNode(ITracer aTracer, CDefNode aDefNode) : this(aTracer, true, 0, aDefNode, aDefNode.getHeaderSize(), 0)
        {
        }

        /// <summary>
        /// A node of the given definition, for the remote protocol number. aHeaderSize is where the
        /// arguments start in the stream and aCompleteSize the size of the whole node when it is
        /// read; the argument list is built from the definition when it has arguments.
        /// </summary>
        public CSegmentNode(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, CDefNode aDefNode, int aHeaderSize, int aCompleteSize)
            : base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGNODE, aHeaderSize, aCompleteSize)
        {
            pRemoteProtocolNum = aRemoteProtocolNum;
            pNodeDefinition = aDefNode;
            pNodeId = aDefNode.getId();
            // The complete size is also kept here, and getCompleteSize2 returns this copy. The
            // other methods use the base class getCompleteSize() instead.
            completeSize = aCompleteSize;
            pAutoReplied = false;
            pDoubleNodeFlag = false;
            pLogicalErrFlag = false;
            // Only definitions that declare arguments get an argument list, which is why the
            // methods below check hasArgs() before they touch pListOfArgs.
            if (aDefNode.hasDefinitionArgs())
            {
                initArgs(aDefNode.getDefinitionArgs(), aRemoteProtocolNum);
            }
        }

        public virtual string getNodeIdInString()
        {
            return pNodeDefinition.getIdInString();
        }

        /// <summary>
        /// The definition's own details are added only for interactive nodes, and only when the
        /// requested level is above 9.
        /// </summary>
        public override CTraceBuffer addDescrFullInTB(CTraceBuffer aTB, int aDescrLevel)
        {
            aTB.appendDescr(LABEL_NODE_ID, new string[]
            {
                pNodeDefinition.getIdInString()
            });
            aTB.appendDescr(LABEL_COMPLETE_SIZE, getCompleteSize());
            base.addDescrFullInTB(aTB, aDescrLevel);
            if (pNodeDefinition.isNodeInteract() && aDescrLevel > 9)
            {
                pNodeDefinition.addDescrInTB(aTB);
            }
            return aTB;
        }

        public virtual void setAutoReplied()
        {
            pAutoReplied = true;
        }

        public virtual int getNodeId()
        {
            return pNodeId;
        }

        public virtual bool isNodeWaitUser()
        {
            // Once setAutoReplied() has been called, this stays false whatever the definition says
            // for the remote protocol number.
            return !pAutoReplied && pNodeDefinition.isNodeWaitUser(getRemoteProtocolNum());
        }

        public virtual bool isNodeLevelRequest()
        {
            return pNodeDefinition.isNodeLevelRequest();
        }

        /// <summary>
        /// The stream is built lazily on the first request. Later calls return the same buffer
        /// without serializing again.
        /// </summary>
        public override byte[] getStream()
        {
            if (!hasStream())
            {
                serialize();
            }
            return pStream;
        }

        public virtual CDefNode getNodeDefinition()
        {
            return pNodeDefinition;
        }

        /// <summary>
        /// Returns 0 when the node has no arguments; otherwise the count comes from the argument
        /// list.
        /// </summary>
        internal virtual int getNbNullBytes()
        {
            if (hasArgs())
            {
                return pListOfArgs.getNbNullBytes();
            }
            return 0;
        }

        internal virtual bool hasLogicalErrFlag()
        {
            return pLogicalErrFlag;
        }

        internal virtual bool hasDoubleNodeFlag()
        {
            return pDoubleNodeFlag;
        }

        public virtual string getNodeLevelInString()
        {
            return pNodeDefinition.getLevelInString();
        }

        public virtual bool isNode(int aNodeId)
        {
            return pNodeId == aNodeId;
        }

        /// <summary>
        /// A node of this class has no extends. addStream() checks this before it loads the
        /// arguments, and the XML start tag reports getNbExtends() as 0.
        /// </summary>
        internal virtual bool hasExtends()
        {
            return false;
        }

        /// <summary>
        /// The parameter is not used: the arguments are decoded with pRemoteProtocolNum, from the
        /// full stream, beginning at pHeaderSize.
        /// </summary>
        protected internal override void loadArgs(int protocolVersion)
        {
            pListOfArgs.load(getStream(), pHeaderSize, pRemoteProtocolNum);
            // The trace is written only when this segment traces, the level filter passes 9, and
            // the "node" module filter passes.
            if (pTraceThisSegmentOn && pTracer.traceLevelFilter(9) && pTracer.traceModuleFilter("node"))
            {
                // The buffer is borrowed from the tracer and pushed back once the trace is
                // written, so it can be reused.
                CTraceBuffer popTraceBuffer = pTracer.popTraceBuffer();
                popTraceBuffer.appendMethodName(LIB_METHOD_LOADARGS);
                popTraceBuffer.appendDescr(LABEL_NODE_ID, new string[]
                {
                    pNodeDefinition.getIdInString()
                });
                popTraceBuffer.appendDescr(LIB_WINFUNC, new string[]
                {
                    pNodeDefinition.getClientFunctionId()
                });
                pListOfArgs.addDescrInTB(popTraceBuffer);
                pTracer.trace(this, 9, popTraceBuffer);
                pTracer.pushTraceBuffer(popTraceBuffer);
            }
        }

        internal virtual int getNbExtends()
        {
            return 0;
        }

        public virtual int getLenOfDescr()
        {
            return 128;
        }

        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, LABEL_NODE_ID, pNodeDefinition.getIdInString());
            CStringFacilities.addInStringDescr(aSB, LABEL_KIND, pNodeDefinition.getKindLibInString());
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, LABEL_COMPLETE_SIZE, getCompleteSize());
            return aSB;
        }

        public virtual int getLenOfDescrNodeId()
        {
            return 128;
        }

        public virtual StringBuilder addDescrNodeIdInSB(StringBuilder aSB)
        {
            aSB.append(pNodeDefinition.getDecodedIdInString());
            aSB.append('\t');
            aSB.append(pNodeDefinition.getIdInString());
            return aSB;
        }

        /// <summary>
        /// Writing starts at index 1, so byte 0 is not written here. The two-byte length covers
        /// only what follows it. For example, a header size of 6 with 10 bytes of arguments gives a
        /// total length of 16; the value 13 is written at bytes 1 and 2, the id bytes follow from
        /// index 3, and the arguments come after the id.
        /// </summary>
        internal virtual int serialize()
        {
            // getSerializedLength() fills pSerializedLengthOfNode, which the next call reads.
            // Skipping it would write a stale or zero length.
            initStream(getSerializedLength());
            int index = 1;
            traceSerialize(LIB_WHEN_AFTER_PREFIX, index);
            index = CBytesFacilities.appendShortInBuffer(pStream, index, pSerializedLengthOfNode - 3);
            index = CBytesFacilities.appendBytesInBuffer(pStream, index, getNodeDefinition().getIdInBytes());
            traceSerialize(LIB_WHEN_BEFORE_ARGS, pStream, 0, index);
            traceSerialize(LIB_WHEN_BEFORE_ARGS, index);
            if (hasArgs())
            {
                index = pListOfArgs.serialize(pStream, index, pRemoteProtocolNum);
            }
            traceSerialize(LIB_WHEN_AFTER_ARGS, index);
            // Returns the index just past the last byte written.
            return index;
        }

        internal virtual int getRemoteProtocolNum()
        {
            return pRemoteProtocolNum;
        }

        /// <summary>
        /// The total is the definition's header size plus the arguments' serialized length. It is
        /// also stored for serialize(), so each call refreshes the stored value.
        /// </summary>
        internal virtual int getSerializedLength()
        {
            int len = pNodeDefinition.getHeaderSize();
            if (hasArgs())
            {
                len += pListOfArgs.getSerializedLength();
            }
            pSerializedLengthOfNode = len;
            return len;
        }

        public override StringBuilder addDescrFullInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, LABEL_NODE_ID, pNodeDefinition.getIdInString());
            CStringFacilities.addInStringDescr(aSB, LABEL_COMPLETE_SIZE, getCompleteSize());
            CStringFacilities.addInStringDescr(aSB, LABEL_NB_ARG, getNbArgs());
            base.addDescrFullInSB(aSB);
            return aSB;
        }

        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr(LABEL_NODE_ID, new string[]
            {
                pNodeDefinition.getIdInString()
            });
            aTB.appendDescr(LABEL_KIND, new string[]
            {
                pNodeDefinition.getKindLibInString()
            });
            base.addDescrInTB(aTB);
            aTB.appendDescr(LABEL_COMPLETE_SIZE, getCompleteSize());
            return aTB;
        }

        /// <summary>
        /// Interactive nodes are described through their definition and their arguments, if any.
        /// Other nodes show only their kind.
        /// </summary>
        public virtual CTraceBuffer addDescrMiniInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr(LABEL_NODE_ID, new string[]
            {
                pNodeDefinition.getIdInString()
            });
            if (!pNodeDefinition.isNodeInteract())
            {
                aTB.appendDescr(LABEL_KIND, new string[]
                {
                    pNodeDefinition.getKindLibInString()
                });
            }
            else
            {
                pNodeDefinition.addDescrMiniInTB(aTB);
                if (hasArgs())
                {
                    pListOfArgs.addDescrInTB(aTB);
                }
            }
            return aTB;
        }

        public virtual CTraceBuffer addDumpInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr(LABEL_DUMP, new string[]
            {
                dump()
            });
            return aTB;
        }

        /// <summary>
        /// Only the bytes this node still lacks are taken. For example, with a complete size of 20,
        /// 12 bytes already held and 15 offered, just 8 are added. The returned count lets the
        /// caller pass the rest of the buffer to the next segment.
        /// </summary>
        internal override int addStream(byte[] aStream, int aReadOffset, int aLenToRead)
        {
            int completeSize = getCompleteSize();
            int missing = completeSize - getSize();
            if (aLenToRead > missing)
            {
                if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
                {
                    CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("addStream");
                    cTraceBuffer.append(LIB_INFO_LIMIT_READ);
                    cTraceBuffer.appendDescr(LIB_CURRENT_STREAM_LENGTH, getSize());
                    cTraceBuffer.appendDescr(LABEL_COMPLETE_SIZE, completeSize);
                    cTraceBuffer.appendDescr(LIB_LENGTH_TO_ADD, missing);
                    cTraceBuffer.appendDescr(LIB_READ_OFFSET, aReadOffset);
                    cTraceBuffer.appendDescr(LIB_LENGTH_TO_READ, aLenToRead);
                    pTracer.trace(this, 9, cTraceBuffer);
                    pTracer.pushTraceBuffer(cTraceBuffer);
                }
                aLenToRead = missing;
            }
            int added = base.addStream(aStream, aReadOffset, aLenToRead);
            // The ready state is recomputed on each call and stays false until the last missing
            // byte arrives.
            setReadyStateComplete(getSize() == completeSize);
            // Arguments are decoded once the node is complete, and only when it has arguments and
            // no extends.
            if (isComplete() && hasArgs() && !hasExtends())
            {
                loadArgs(pRemoteProtocolNum);
            }
            return added;
        }

        internal override StringBuilder addXmlTagEndInSB(StringBuilder aSB)
        {
            aSB.append('<').append('/').append("segnode").append('>');
            return aSB;
        }

        /// <summary>
        /// Writes an opening tag of the form &lt;segnode lib="id" hex="hex id" sz="complete size"
        /// nba="argument count" nbe="extends count"&gt;.
        /// </summary>
        internal override StringBuilder addXmlTagStartInSB(StringBuilder aSB)
        {
            aSB.append('<');
            aSB.append("segnode");
            aSB.append(' ');
            aSB.append("lib");
            aSB.append('=');
            aSB.append('"');
            aSB.append(getNodeDefinition().getIdInString());
            aSB.append('"');
            aSB.append(' ');
            aSB.append("hex");
            aSB.append('=');
            aSB.append('"');
            aSB.append(getNodeDefinition().getHexIdInString());
            aSB.append('"');
            aSB.append(' ');
            aSB.append("sz");
            aSB.append('=');
            aSB.append('"');
            aSB.append(getCompleteSize());
            aSB.append('"');
            aSB.append(' ');
            aSB.append("nba");
            aSB.append('=');
            aSB.append('"');
            aSB.append(getNbArgs());
            aSB.append('"');
            aSB.append(' ');
            aSB.append("nbe");
            aSB.append('=');
            aSB.append('"');
            aSB.append(getNbExtends());
            aSB.append('"');
            aSB.append('>');
            return aSB;
        }

        /// <summary>
        /// The arguments' XML comes before the base class value.
        /// </summary>
        internal override StringBuilder addXmlValueInSB(StringBuilder aSB)
        {
            if (hasArgs())
            {
                pListOfArgs.addXmlViewInSB(aSB);
            }
            base.addXmlValueInSB(aSB);
            return aSB;
        }

        /// <summary>
        /// Returns the size given to the constructor, which is not changed afterwards.
        /// </summary>
        public virtual int getCompleteSize2()
        {
            return completeSize;
        }

        public override string getDescr()
        {
            // The buffer starts with the capacity from getLenOfDescr(), which is 128 here.
            return addDescrInSB(new StringBuilder(getLenOfDescr())).toString();
        }

        public virtual string getDescrNodeId()
        {
            // Produces the decoded id, a tab, then the id string.
            return addDescrNodeIdInSB(new StringBuilder(getLenOfDescrNodeId())).toString();
        }

        public virtual bool isNodeDefWinOrSreen()
        {
            return pNodeDefinition.isNodeDef();
        }

        public virtual bool isNodeInteract()
        {
            return pNodeDefinition.isNodeInteract();
        }

        public virtual bool isNodeLevelClient()
        {
            return pNodeDefinition.isNodeLevelClient();
        }

        public virtual bool isNodeLevelWindow()
        {
            return pNodeDefinition.isNodeLevelWindow();
        }

        public virtual void setDoubleNodeFlag()
        {
            pDoubleNodeFlag = true;
        }

        public virtual void setLogicalErrFlag()
        {
            pLogicalErrFlag = true;
        }

        internal const string LABEL_DUMP = "Dump";

        internal const string LABEL_KIND = "Kind";

        internal const string LABEL_NODE_HEX_ID = "HexId";

        internal const string LABEL_NODE_ID = "Id";

        internal const string LABEL_NODE_LEVEL = "level";

        internal const string LABEL_NODE_WHAT = "What";

        internal const string LIB_METHOD_LOADARGS = "loadArgs";

        internal const string LIB_WINFUNC = "func";

        private int completeSize;

        /// <summary>
        /// Set only by setAutoReplied() and cleared only in the constructor. It suppresses
        /// isNodeWaitUser().
        /// </summary>
        private bool pAutoReplied;

        /// <summary>
        /// Like pLogicalErrFlag, it is raised only by its setter and is never cleared after
        /// construction.
        /// </summary>
        private bool pDoubleNodeFlag;

        private bool pLogicalErrFlag;

        protected internal CDefNode pNodeDefinition;

        private int pNodeId;

        protected internal int pRemoteProtocolNum;

        /// <summary>
        /// Written by getSerializedLength() and read by serialize() to compute the length field.
        /// </summary>
        private int pSerializedLengthOfNode;
    }
}
