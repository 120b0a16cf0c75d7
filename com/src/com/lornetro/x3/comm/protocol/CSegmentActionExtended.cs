using System;
using ikvm.extensions;

namespace com.lornetro.x3.comm.protocol
{
	
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITracer = com.lornetro.tracecli.ITracer;
	using StringBuilder = java.lang.StringBuilder;
	using ArrayList = java.util.ArrayList;
	
	public partial class CSegmentActionExtended:CSegmentAction
	{
		internal const string IDX_LIB = "ExtendIdx";
		internal const string NB_EXTEND_LIB = "NbExtends";
		internal const string NB_READ_BYTES_LIB = "NbReadBytes";
		internal const string NO_USED_BYTES_LIB = " NO BYTES USED";
		internal const string TYPE_LIB = "ExtendType";
		internal const string USED_BYTES_LIB = " BYTES USED";
		
		internal const string LIB_METHOD_SETEXTS = "setArgsValue";
		internal const string LIB_FIRST4BYTES = "First4Bytes";
		
		private const int TRACE_LEVEL_DEBUG = 9;
		private const int LOAD_BASIC_PART_OK = 1;
		private const int LOAD_EXTENDS_PART_OK = 2;
		/// <summary>
		/// Error code for CCommException when extend values are given to a segment without extends.
		/// </summary>
		private const int BAD_EXTENDS_FOR_SEGMENT = 51;
		
		private CNodeListOfExtends pNodeExtends;

        /// <summary> returns the node extend with the specified index</summary>
        /// <param name="aIdx">index of the extended node
        /// </param>
        /// <returns> 
        ///  will throw an exception if what is returned by CDefArgFormat (the last one) is not an IstDatas;
        ///  not such a control for CSegment             
        /// </returns>
        /// <exception cref="CFKException">last field read by extends (automatically set by size(UINT16)) is not a node,
        ///  but an datas (STRING) like in CAddr
        /// </exception>
        /// <since>ref9</since>
        public virtual CNodeExtend getNodeExtend(int aIdx)
        {
            return pNodeExtends.getExtend(aIdx);
        }

        /// <summary> returns the number of extends</summary>
        /// <returns> number of extends read in the segment
        /// </returns>
        public virtual int getNbExtends()
        {
            return pNodeExtends.size();
        }

        /// <summary> set the extends values from an array list which includes
        ///  the possible values for extends (STRING, FLOAT,INT for example)
        /// </summary>
        /// <param name="extendsValues">values to use
        /// </param>
        /// <exception cref="FieldException">fvals
        /// </exception>
        /// <exception cref="CCommException">comm
        /// </exception>
        /// <exception cref="CFKException">fk
        /// </exception>
        /// <since>ref18
        /// </since>
        public virtual void setExtendsValues(ArrayList aExtendsValues)
        {
            // Extend values are accepted only when the segment's definition declares extends;
            // otherwise the error carries the segment class name and the number of values
            // received.
            if (!hasExtends())
            {
                var vError = new StringBuilder();
                vError.append("No Extends to set : verify the definition of the segment.");
                CStringFacilities.addInStringDescr(vError, "SegmentTyp", this.getClass().getSimpleName());
                CStringFacilities.addInStringDescr(vError, "NbReceivedArgsValues", aExtendsValues.size());
                throw new CCommException(BAD_EXTENDS_FOR_SEGMENT, vError.toString());
            }
            pNodeExtends.setExtendsValues(aExtendsValues, pRemoteProtocolNum);
        }

        internal override bool hasExtends()
        {
            // pNodeExtends is checked for null first because getNbExtends dereferences it.
            return (pNodeExtends != null && getNbExtends() > 0) ? 1 != 0 : 0 != 0;
        }

        /// <summary> return the supposed length of descr ...
        ///  Here, there is no body's highlight but 8 x number of fields to sort...
        /// </summary>
        /// <returns> the length chosen for 
        /// </returns>
        /// <since>ref16</since>
        public virtual int getLenOfDescr()
        {
            // Used only as the initial StringBuilder capacity in getDescr; longer descriptions
            // still fit.
            return 128;
        }

        /**
         * @see com.lornetro.x3.comm.protocol.CSegment#addDescrInSB(java.lang.StringBuilder)
         */

        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            base.addDescrInSB(aSB);
            if (pNodeExtends != null)
            {
                //le nb d'extends au lieu de pNodeExtends.addDescrInSB(aSB); qui affiche le arraylist pNodeExtends de chaque <extend>...
                CStringFacilities.addInStringDescr(aSB, NB_EXTEND_LIB, pNodeExtends.size());
            }
            return aSB;
        }

        /// <summary> prend en compte les extends!</summary>
        public override void dispose()
        {
            base.dispose();
            pNodeExtends = null;
        }

        /// <summary>
        /// used for serialize (inside, so included in the canonic serialization)
        /// or in case of a cres
        /// </summary>
        /// <param name="aTracer">
        /// </param>
        /// <param name="aActionId">
        /// 
        ///  </param>
        public CSegmentActionExtended(ITracer aTracer, int aRemoteProtocolNum, int aActionId) :
            this(aTracer, true, aRemoteProtocolNum, aActionId, new CStructIstDatas(aTracer, aRemoteProtocolNum))
        {
            
        }

        /// <summary>Action segment to write, with the definition of the action found for the remote protocol.</summary>
        public CSegmentActionExtended(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, int aActionId, CStructIstDatas aIstDatas) :
            this(aTracer, aTraceThisSegmentOn, aRemoteProtocolNum, aActionId, com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, aActionId), aIstDatas)
        {
        }

        /// <summary>Action segment to write.</summary>
        public CSegmentActionExtended(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, int aActionId, com.lornetro.x3.comm.protocol.defs.CDefAction aDefAction, CStructIstDatas aIstDatas) :
            this(aTracer, aTraceThisSegmentOn, aRemoteProtocolNum, aActionId, aDefAction, aIstDatas, 4, 0)
        {
        }

        /// <summary>
        /// Action segment read from a stream; the extends of the definition follow the basic part.
        /// </summary>
        public CSegmentActionExtended(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, int aActionId, com.lornetro.x3.comm.protocol.defs.CDefAction aDefAction, CStructIstDatas aIstDatas, int aHeaderSize, int aCompleteSize) :
            base(aTracer, aTraceThisSegmentOn, aRemoteProtocolNum, aActionId, aDefAction, aIstDatas, aHeaderSize, aCompleteSize)
        {
            if (aDefAction != null && aDefAction.hasDefinitionExtends())
            {
                pNodeExtends = new CNodeListOfExtends(aTracer, aTraceThisSegmentOn, this, aDefAction.getDefinitionExtends(), aRemoteProtocolNum, aActionId);
            }
        }

        /// <summary>Pour l'instant on affiche juste le resu... peut etre devra t'on mettre la liste des extends dans la description donnee a l'utilisateur</summary>
        /// <returns></returns>
        public override StringBuilder addDescrFullInSB(StringBuilder aSB)
        {
            base.addDescrFullInSB(aSB);
            if (pNodeExtends != null)
            {
                pNodeExtends.addDescrInSB(aSB);
            }
                
            return aSB;
        }

        public override CTraceBuffer addDescrFullInTB(CTraceBuffer aTB)
        {
            base.addDescrFullInTB(aTB);
            // on prend le tableau pur
            if (pNodeExtends != null)
            {
                pNodeExtends.addDescrInTB(aTB);
            }
                
            return aTB;
        }

        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            base.addDescrInTB(aTB);
            if (pNodeExtends != null)
            {
                aTB.appendDescr(NB_EXTEND_LIB, pNodeExtends.size());
            }
                
            return aTB;
        }

        /// <summary> will read the extends in input stream</summary>
        /// <param name="aStream">stream to read
        /// </param>
        /// <param name="aOffset">offset of the stream for the reading to begin
        /// </param>
        /// <param name="aLen">available length to read in stream[aOffset]
        /// </param>
        /// <returns> the number of bytes read from the stream
        /// </returns>
        /// <exception cref="CCommException">subEx
        /// </exception>
        internal override int addStream(byte[] aStream, int aOffset, int aLen)
        {
            int result = 0;
            // Reading runs in two phases: until the basic part (header and args) is complete,
            // bytes go to the base, which caps the read at the complete size; afterwards each call
            // feeds at most one extend node.
            if (isEmpty() || getSize() < getCompleteSize())
            {
                result = base.addStream(aStream, aOffset, aLen);
                if (isComplete())
                {
                    if (hasArgs())
                    {
                        loadArgs(pRemoteProtocolNum);
                    }
                }
                // Set even when the basic part is still incomplete after this call.
                setReadyState(LOAD_BASIC_PART_OK);
            }
            else
            {
                // Null when every extend is already loaded; then nothing is read and the result
                // stays 0.
                CNodeExtend currentNodeToLoad = pNodeExtends.findFirstToLoad();
                CTraceBuffer loopTracer;
                if (currentNodeToLoad != null)
                {
                    if (pTraceThisSegmentOn && pTracer.traceLevelFilter(TRACE_LEVEL_DEBUG))
                    {
                        loopTracer = pTracer.popTraceBuffer();
                        loopTracer.appendMethodName("addStream");
                        loopTracer.appendDescr(LIB_OFFSET, aOffset);
                        loopTracer.appendDescr(LIB_LEN, aLen);
                        // Math.Min keeps the hex dump within the bytes actually offered, at most
                        // 4.
                        loopTracer.appendDescr(LIB_FIRST4BYTES, new String[] { CBytesFacilities.byteBufferBin2Hexa(aStream, aOffset, Math.Min(4, aLen)) });
                        pTracer.trace(this, TRACE_LEVEL_DEBUG, loopTracer);
                        pTracer.pushTraceBuffer(loopTracer);
                    }

                    // load returns the index just past the last byte used, not a count: aOffset
                    // 100 and lastUsed 106 means 6 bytes.
                    int lastUsed = currentNodeToLoad.load(aStream, aOffset, aLen, pRemoteProtocolNum);
                    int usedLength = lastUsed - aOffset;
                    if (usedLength > 0)
                    {
                        // Raising the complete size must come before base.addStream, because the
                        // base caps its read at complete size minus held size and would otherwise
                        // take 0 bytes.
                        base.extendSize(usedLength);
                        base.addStream(aStream, aOffset, usedLength);
                        // Only bytes consumed by the extend node are reported back to the caller.
                        result += usedLength;
                        if (pTraceThisSegmentOn && pTracer.isTraceBufferOn())
                        {
                            loopTracer = pTracer.popTraceBuffer();
                            loopTracer.appendMethodName("addStream");
                            loopTracer.append(USED_BYTES_LIB);
                            loopTracer.appendDescr(NB_READ_BYTES_LIB, usedLength);
                            loopTracer.appendDescr(IDX_LIB, currentNodeToLoad.getIdx());
                            loopTracer.appendDescr(TYPE_LIB, new String[] { currentNodeToLoad.getTypeInString() });
                            pTracer.trace(this, TRACE_LEVEL_DEBUG, loopTracer);
                            pTracer.pushTraceBuffer(loopTracer);
                        }
                        // The state goes back to LOAD_BASIC_PART_OK after each partial extend
                        // load; LOAD_EXTENDS_PART_OK is set only once all extends are loaded.
                        setReadyState(LOAD_BASIC_PART_OK);
                    }
                    else
                    {
                        // Nothing was consumed, so the caller gets 0 for this extend.
                        if (pTraceThisSegmentOn && pTracer.isTraceBufferOn())
                        {
                            loopTracer = pTracer.popTraceBuffer();
                            loopTracer.appendMethodName("addStream");
                            loopTracer.append(NO_USED_BYTES_LIB);
                            loopTracer.appendDescr(IDX_LIB, currentNodeToLoad.getIdx());
                            loopTracer.appendDescr(TYPE_LIB, new String[] { currentNodeToLoad.getTypeInString() });
                            pTracer.trace(this, TRACE_LEVEL_DEBUG, loopTracer);
                            pTracer.pushTraceBuffer(loopTracer);
                        }
                    }
                }
                // Checked even when no node was found, so an already fully loaded list still
                // reaches LOAD_EXTENDS_PART_OK.
                if (pNodeExtends.isLoaded())
                {
                    setReadyState(LOAD_EXTENDS_PART_OK);
                }
            }
            return result;
        }

        internal override StringBuilder addXmlValueInSB(StringBuilder aSB)
        {
            if (hasExtends())
            {
                // Extends go into the XML before the base value.
                pNodeExtends.addXmlViewInSB(aSB);
            }
            base.addXmlValueInSB(aSB);
            return aSB;
        }

        public override String getDescr()
        {
            return addDescrInSB(new StringBuilder(getLenOfDescr())).toString();
        }

        /// <summary> returns the node extend with the specified index, casted in a CNodeExtendResu</summary>
        /// <param name="aIdx">index of the extended node
        /// </param>
        /// <returns>
        ///  will throw an exception if the extendNode is not the good kind
        /// </returns>
        /// <exception cref="CFKException">last field read by extends (automatically set by size(UINT16)) is not a node,
        ///  but an datas (STRING) like in CAddr
        /// </exception>
        /// <since>ref9</since>
        public virtual CNodeExtendResu getNodeExtendResu(int aIdx)
        {
            // The cast throws when the extend at aIdx is not a CNodeExtendResu.
            return (CNodeExtendResu)pNodeExtends.getExtend(aIdx);
        }

        internal override int getSerializedLength(int aSerializedLengthWithoutResu)
        {
            // The base total covers IstDatas, header and args; extends are added on top.
            int result = base.getSerializedLength(aSerializedLengthWithoutResu);
            if (hasExtends())
            {
                // This extra length sizes the buffer allocated in the base serialize, but it is
                // not counted in the header length field.
                result += pNodeExtends.getSerializedLength();
            }
            if (isTraceBufferOn())
            {
                CTraceBuffer loopTracer = pTracer.popTraceBuffer();
                loopTracer.appendMethodName(LIB_METHOD_GSL);
                loopTracer.appendDescr(LIB_SERIALLEN, result);
                pTracer.trace(this, TRACE_LEVEL_DEBUG, loopTracer);
                pTracer.pushTraceBuffer(loopTracer);
            }
            return result;
        }

        internal override int serialize()
        {
            int result = base.serialize();
            if (hasExtends())
            {
                // Extends are appended right after the args, at the offset the base returned.
                result = pNodeExtends.serialize(pStream, result);
            }
            // Traced whether or not extends were written.
            traceSerialize(LIB_WHEN_AFTER_EXTS, result);
            return result;
        }
    }
}
