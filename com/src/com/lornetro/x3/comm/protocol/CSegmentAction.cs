using System;
using ikvm.extensions;

namespace com.lornetro.x3.comm.protocol
{
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using ITracer = com.lornetro.tracecli.ITracer;
	using StringBuilder = java.lang.StringBuilder;
    
	public partial class CSegmentAction : CSegmentArgs, ITraceDescriber
	{
		internal const string LABEL_ACTION_ID = "Id";
		
		internal const string LABEL_HAS_DEF = "hasDef";
		
		internal const string LABEL_NODE = "What";
		
		internal const string LABEL_NODE_HEX_ID = "HexId";
		
		internal const string LIB_METHOD_SETV_WITH_TYPED = "setResuValueWithTypedString";
		
		internal const string LIB_METHOD_SETISTDATAS = "setIstDatas";
		
		internal const string LIB_ISTDATASLEN = "IstDatasLen";
		
		internal const string LIB_SLWR = "SerializedLengthWithoutResu";
		
		internal const string LIB_RESU_SEGMENT = "DataClass";
		
		private const int TRACE_LEVEL_DEBUG = 9;
		
		private const int TRACE_LEVEL_FINE = 10;
		
		private int pActionId;
		
		protected internal com.lornetro.x3.comm.protocol.defs.CDefAction pDefAction;
		
		private CStructIstDatas pIstDatas;
		
		protected internal int pRemoteProtocolNum;
		
		private static int ACTION_HEADER_ID_LENGTH = 2;
		
		private static int ACTION_HEADER_LEN_LENGTH = 2;
		
		/// <summary>
		/// Header is a 2-byte length followed by a 2-byte action id, so 4 bytes in all.
		/// </summary>
		private static int ACTION_HEADER_LENGTH = ACTION_HEADER_LEN_LENGTH + ACTION_HEADER_ID_LENGTH;
		
        #region ITraceDescriber Members

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_ACTION_ID, pActionId);
			base.addDescrInTB(aTB);
			return aTB;
		}


		#endregion
		
		public virtual bool isActionCall()
		{
			return com.lornetro.x3.comm.protocol.defs.CDefAction.isActionCall(pActionId);
		}
		
		public virtual bool isActionToQuit()
		{
            return com.lornetro.x3.comm.protocol.defs.CDefAction.isActionToQuit(pActionId);
		}
		
		public virtual String getIdInString()
		{
			return com.lornetro.x3.comm.protocol.defs.CDefAction.actionToString(pActionId);
		}
		
		public virtual void  setIstDatas(CStructIstDatas aValue)
		{
			tracerSetIstDatas(aValue);
			pIstDatas = aValue;
		}
		
		public virtual String getLib()
		{
            return com.lornetro.x3.comm.protocol.defs.CDefAction.actionServerToString(getId());
		}
		
		public virtual CTraceBuffer addDescrFullInTB(CTraceBuffer aTB)
		{
			addDescrInTB(aTB);
			// pIstDatas is null after dispose(), so full descriptions are only valid before
			// dispose.
			pIstDatas.addDescrInTB(aTB);
			// Reports true only when a definition is set and that definition has args.
			aTB.appendDescr(LABEL_HAS_DEF, ((pDefAction != null && pDefAction.hasDefinitionArgs()) ? 1 : 0) != 0);
			return aTB;
		}
		
		public override StringBuilder addDescrFullInSB(StringBuilder aSB, bool aMultiLine)
		{
			bool multiLineOn = (aMultiLine ? 1 : 0) != 0;
			pIstDatas.addDescrInSB(aSB);
			if (multiLineOn)
			{
				aSB.append('\n');
			}
			CStringFacilities.addInStringDescr(aSB, LABEL_ACTION_ID, com.lornetro.x3.comm.protocol.defs.CDefAction.actionServerToString(pActionId));
			if (multiLineOn)
			{
				aSB.append('\n');
			}
			CStringFacilities.addInStringDescr(aSB, LABEL_HAS_DEF, ((pDefAction != null && pDefAction.hasDefinitionArgs()) ? 1 : 0) != 0);
			if (multiLineOn)
			{
				aSB.append('\n');
			}
			// The base description comes last, after the IstDatas, id and hasDef entries.
			base.addDescrFullInSB(aSB, multiLineOn);
			return aSB;
		}
		
		
		internal virtual bool hasExtends()
		{
			// With no extends, addStream decodes the args itself as soon as the segment is
			// complete; subclasses that carry extends return true to take over that step.
			return false;
		}
		
		public virtual int getId()
		{
			return pActionId;
		}
		
		/// <summary> THIS METHODS IS NOT SUPPOSED TO BE CALLED BY USER</summary>
		/// <returns> the serialized length to own serialized datas
		/// </returns>
		internal virtual int serialize()
		{
			// Computed first because the length field written below is derived from it, not from
			// the total stream size.
			int serializedLenWithoutResu = getSerializedLengthWithoutResu();
			// getSerializedLength is virtual, so a subclass can add its own trailing bytes (such
			// as extends) to the buffer size allocated here.
			initStream(getSerializedLength(serializedLenWithoutResu));
			int offset = 0;
			traceSerialize(LIB_WHEN_AFTER_PREFIX, offset);
			// IstDatas bytes are written before the header, so the header does not start at offset
			// 0.
			offset = pIstDatas.serialize(pStream, offset);
			// The length field excludes itself and the IstDatas bytes: with no args it is 4 - 2 =
			// 2, covering the id only; with 10 bytes of args it is 14 - 2 = 12.
			offset = CBytesFacilities.appendShortInBuffer(pStream, offset, serializedLenWithoutResu - ACTION_HEADER_LEN_LENGTH);
			offset = CBytesFacilities.appendShortInBuffer(pStream, offset, pActionId);
			traceSerialize(LIB_WHEN_BEFORE_ARGS, offset);
			if (hasArgs())
			{
				offset = pListOfArgs.serialize(pStream, offset, pRemoteProtocolNum);
			}
			traceSerialize(LIB_WHEN_AFTER_ARGS, offset);
			// Offset just past the args; subclasses continue writing from here.
			return offset;
		}
		
		private int getSerializedLengthWithoutResu()
		{
			int serializedLenWithoutResu = ACTION_HEADER_LENGTH;
			if (hasArgs())
			{
				serializedLenWithoutResu += pListOfArgs.getSerializedLength();
			}
			return serializedLenWithoutResu;
		}
		
		/// <summary> when serialized length = value_of_resu_segment + value_of_sgmt_class
		/// value_of_resu_segment is woned by CStructResult itself
		/// value_of_sgmt_class = getSerializedLengthWithoutResu() (see above method)
		/// 
		/// </summary>
		/// <param name="aSerializedLengthWithoutResu">can be 0 if serialization is a simple asking for length
		/// </param>
		/// <returns> the serialized length which include resu segment length
		/// </returns>
		internal virtual int getSerializedLength(int aSerializedLengthWithoutResu)
		{
			// When aSerializedLengthWithoutResu is 0, the result is the IstDatas length alone.
			int resuSegLen = pIstDatas.getSerializedLength(pRemoteProtocolNum);
			int serializedLen = resuSegLen + aSerializedLengthWithoutResu;
			if (isTraceBufferOn())
			{
				// The trace buffer is borrowed from the tracer and must be pushed back after use.
				CTraceBuffer tracerBuffer = pTracer.popTraceBuffer();
				tracerBuffer.appendMethodName(LIB_METHOD_GSL);
				tracerBuffer.appendDescr(LIB_SERIALLEN, serializedLen);
				tracerBuffer.appendDescr(LIB_ISTDATASLEN, resuSegLen);
				tracerBuffer.appendDescr(LIB_SLWR, aSerializedLengthWithoutResu);
				pTracer.trace(this, TRACE_LEVEL_DEBUG, tracerBuffer);
				pTracer.pushTraceBuffer(tracerBuffer);
			}
			return serializedLen;
		}
		
		private void  tracerSetIstDatas(CStructResu aValue)
		{
			// When debug tracing passes the filter, aValue is dereferenced, so it must not be null
			// in that case.
			if (pTracer.traceLevelFilter(TRACE_LEVEL_DEBUG))
			{
				CTraceBuffer tracerBuffer = pTracer.popTraceBuffer();
				tracerBuffer.appendMethodName(LIB_METHOD_SETISTDATAS);
				tracerBuffer.appendDescr(LIB_RESU_SEGMENT, aValue.getClass());
				tracerBuffer.appendDescr((ITraceDescriber)aValue);
				pTracer.trace(this, TRACE_LEVEL_DEBUG, tracerBuffer);
				pTracer.pushTraceBuffer(tracerBuffer);
			}
		}
		
		public override void  dispose()
		{
			base.dispose();
			pIstDatas = null;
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
        public CSegmentAction(ITracer aTracer, int aRemoteProtocolNum, int aActionId)
            : this(aTracer, true, aRemoteProtocolNum, aActionId, null, new CStructIstDatas(aTracer, aRemoteProtocolNum))
        {
            
        }

        /// <summary>
        /// Action segment to write: its header is the 4-byte action header and it has no expected
        /// size yet.
        /// </summary>
        public CSegmentAction(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, int aActionId, com.lornetro.x3.comm.protocol.defs.CDefAction aDefAction, CStructIstDatas aIstDatas)
            : this(aTracer, aTraceThisSegmentOn, aRemoteProtocolNum, aActionId, aDefAction, aIstDatas, ACTION_HEADER_LENGTH, 0)
        {
        }

        /// <summary>
        /// Action segment read from a stream: the arguments start at aHeaderSize and the segment
        /// is complete at aCompleteSize. The argument list is built from the definition when it
        /// has arguments; a null definition (unknown action) leaves the segment without one.
        /// </summary>
        public CSegmentAction(ITracer aTracer, bool aTraceThisSegmentOn, int aRemoteProtocolNum, int aActionId, com.lornetro.x3.comm.protocol.defs.CDefAction aDefAction, CStructIstDatas aIstDatas, int aHeaderSize, int aCompleteSize)
            : base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGREQUEST_ACTION, aHeaderSize, aCompleteSize)
        {
            pRemoteProtocolNum = aRemoteProtocolNum;
            pActionId = aActionId;
            pDefAction = aDefAction;
            pIstDatas = aIstDatas;
            if (aDefAction != null && aDefAction.hasDefinitionArgs())
            {
                initArgs(aDefAction.getDefinitionArgs(), aRemoteProtocolNum);
            }
        }
        
		/**
		 * @see com.lornetro.x3.comm.protocol.CSegment#addDescrFullInSB(java.lang.StringBuilder)
		 */

        public override StringBuilder addDescrFullInSB(StringBuilder aSB)
		{
			return addDescrFullInSB(aSB, false);
		}
		
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABEL_ACTION_ID, com.lornetro.x3.comm.protocol.defs.CDefAction.actionServerToString(pActionId));
			base.addDescrInSB(aSB);
			return aSB;
		}
		
		/// <summary> may be call in following cases:
		/// <ul>
		/// <li> for loading the begining of a stream coming from an external system</li>
		/// <li> for loading the Result segment : never the result segment, when an action call exist</li>
		/// </ul>
		/// </summary>
		/// <param name="aStream">
		/// </param>
		/// <param name="aReadOffset">index of the first byte we are going to load in the stream
		/// </param>
		/// <param name="aLenToRead">maximum of bytes to load
		/// </param>
		/// <returns> the nb of bytes effectively written in the stream; no effect for somebody who
		/// does not understand the segment.
		/// </returns>
		/// <seealso cref="isSizeFirst2Bytes()">
		/// </seealso>
		internal override int addStream(byte[] aStream, int aReadOffset, int aLenToRead)
		{
			int lastExpectedReadIdx = getCompleteSize();
			// Bytes still missing before the segment is complete, e.g. complete size 20 with 12
			// already held leaves 8.
			int lengthToUseForEnd = lastExpectedReadIdx - getSize();
			CTraceBuffer loopTracer;
			
			if (aLenToRead > lengthToUseForEnd)
			{
				if (pTraceThisSegmentOn && pTracer.traceLevelFilter(TRACE_LEVEL_FINE))
				{
					loopTracer = pTracer.popTraceBuffer();
					loopTracer.appendMethodName("addStream");
					loopTracer.append(LIB_INFO_LIMIT_READ);
					loopTracer.appendDescr(LIB_CURRENT_STREAM_LENGTH, getSize());
					loopTracer.appendDescr(LABEL_COMPLETE_SIZE, lastExpectedReadIdx);
					loopTracer.appendDescr(LIB_LENGTH_TO_ADD, lengthToUseForEnd);
					loopTracer.appendDescr(LIB_READ_OFFSET, aReadOffset);
					loopTracer.appendDescr(LIB_LENGTH_TO_READ, aLenToRead);
					pTracer.trace(this, TRACE_LEVEL_DEBUG, loopTracer);
					pTracer.pushTraceBuffer(loopTracer);
				}
				aLenToRead = lengthToUseForEnd; //to read just the part which does not exceed lastExpectedIdx
				                                //next call will be for the end...
			}
			
			int result = base.addStream(aStream, aReadOffset, aLenToRead);
			// Complete only when the held size reaches the expected size exactly.
			setReadyStateComplete(getSize() == lastExpectedReadIdx);
			
			// When extends follow, args are left to the subclass's own decoding.
			if (isComplete() && hasArgs() && !hasExtends())
			{
				loadArgs(pRemoteProtocolNum);
			}
			
			return result;
		}
		
		/// <deprecated> use getIstDatas()
		/// </deprecated>
		/// <returns> will return the IstDatas
		/// </returns>
		[Obsolete]
		public virtual CStructIstDatas getResu()
		{
			return pIstDatas;
		}
		
		/// <summary> force serialization if necessary</summary>
		public override byte[] getStream()
		{
			// Serializes only when no stream exists yet; an existing stream is returned unchanged.
			if (!hasStream())
			{
				serialize();
			}
			return pStream;
		}
		
		/// <deprecated> use isDataProtected
		/// </deprecated>
		[Obsolete]
		public virtual bool hasResu()
		{
			// Also false after dispose(), which clears pIstDatas.
			return pIstDatas != null;
		}
	}
}
