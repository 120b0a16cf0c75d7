/*
 * Holds the result records (CStructResu) of one node extend and converts them to and from the
 * remote protocol's byte layout. Values come in through setExtendValue, from another result table,
 * a list or raw bytes, or through load, which parses a length-prefixed block into pValues.
 * serialize writes the same block back. The layout depends on the remote protocol number: from
 * 150069 up, load reads the element count as an int rather than an unsigned short. It also depends
 * on the action id: for 1077, a prefix of two ints is added from 150068 up. getSerializedLength
 * has to agree with what serialize writes, and both use the cached content length that
 * setExtendValue clears.
 */
namespace com.lornetro.x3.comm.protocol {

    public partial class CNodeExtendTblResu : com.lornetro.x3.comm.protocol.CNodeExtendTbl, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber {
		// The action id decides, with the remote protocol, how the results of a remote call are
		// read and written.
		internal CNodeExtendTblResu(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion, int aActionId)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
			// Stored once here and only read afterwards. getSerializedLength, load and serialize
			// compare it with 1077 to decide whether the two-int prefix applies, and in
			// getSerializedLength and serialize whether the count is int-wide.
			this.pActionId = aActionId;
		}

        
        /// <summary>
        /// Label for the element count in both describe outputs.
        /// </summary>
        internal const string LIB_NB_RESUS = "nbResus";
        
        /// <summary>
        /// Format for a missing slot, with %s replaced by the slot index, so slot 3 gives "Resu[3]
        /// is null".
        /// </summary>
        internal const string LIB_RESU_NULL = "Resu[%s] is null";
        
        /// <summary>
        /// Result records, possibly with null slots. The array is null until a value is set or
        /// loaded, which hasValues reports. After setExtendValue it may be the same array object as
        /// another table's pValues.
        /// </summary>
        internal global::com.lornetro.x3.comm.protocol.CStructResu[] pValues;
        
        private int pActionId;
        
        public virtual global::com.lornetro.x3.comm.protocol.CStructResu[] getResusInArray() {
            // Returns the live array, not a copy, so slots the caller changes are what serialize
            // later writes.
            return this.pValues;
        }
        
        public virtual global::java.util.ArrayList getResusInList() {
            // Copies each reference, nulls included, into a new list sized to the array, so
            // pValues must already be set.
            int count = this.pValues.Length;
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList(count);
            
            int idx = 0;
            
            while (true) {
                if (idx >= count) {
                    break;
                }
                arrayList.add(this.pValues[idx]);
                idx++;
            }
            
            return arrayList;
        }
        
        private global::java.lang.StringBuilder addDescrInSB(
                    global::java.lang.StringBuilder aSB, 
                    int aIdx) {
            // Indexes the array directly, so aIdx must lie inside pValues; the public describe
            // methods pass indexes below pNbElement.
            global::com.lornetro.x3.comm.protocol.CStructResu cStructResu = this.pValues[aIdx];
            
            if (cStructResu != null) {
                cStructResu.addDescrInSB(aSB);
            } else {
                // A null slot is written as the LIB_RESU_NULL text, so its index stays visible in
                // the output.
                aSB.append(global::com.lornetro.util.CStringFacilities.sprintf(LIB_RESU_NULL, global::java.lang.String.valueOf(aIdx)));
            }
            
            return aSB;
        }
        
        private global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(
                    global::com.lornetro.tracecli.CTraceBuffer aTB, 
                    int aIdx) {
            // Same rule as the StringBuilder version, but it writes into a trace buffer.
            global::com.lornetro.x3.comm.protocol.CStructResu cStructResu = this.pValues[aIdx];
            
            if (cStructResu != null) {
                cStructResu.addDescrInTB(aTB);
            } else {
                aTB.append(global::com.lornetro.util.CStringFacilities.sprintf(LIB_RESU_NULL, global::java.lang.String.valueOf(aIdx)));
            }
            
            return aTB;
        }
        
        internal override bool hasValues() {
            // Only checks that an array exists, so an empty array, or one holding only null slots,
            // still counts as having values.
            return this.pValues != null;
        }
        
        internal override int getSerializedLength() {
            
            int contentLen;
            // For action 1077 from protocol 150069 up, the size covers the 4-byte length field, an
            // int count, the two-int prefix and the records. This matches the int branch of
            // serialize.
            if (this.pRemoteProtocolNum >= 150069 && this.pActionId == 1077) {
                // Trace blocks like this run only when tracing is on for this extend and level 9
                // passes the filter. The buffer taken with popTraceBuffer is handed back with
                // pushTraceBuffer after tracing.
                if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("ContentLen69");
                    this.pTracer.trace(this, 9, cTraceBuffer);
                    this.pTracer.pushTraceBuffer(cTraceBuffer);
                }
                contentLen = 4 + global::com.lornetro.util.CBytesFacilities.LEN_OF_INT + 2 * global::com.lornetro.util.CBytesFacilities.LEN_OF_INT + this.getSerializedContentLength();
            } else {
                // Protocol 150068 exactly, with action 1077, already has the two-int prefix but
                // keeps the short count.
                if (this.pRemoteProtocolNum == 150068 && this.pActionId == 1077) {
                    if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                        global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                        cTraceBuffer.appendMethodName("ContentLen68");
                        this.pTracer.trace(this, 9, cTraceBuffer);
                        this.pTracer.pushTraceBuffer(cTraceBuffer);
                    }
                    contentLen = 4 + global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT + 2 * global::com.lornetro.util.CBytesFacilities.LEN_OF_INT + this.getSerializedContentLength();
                } else {
                    // Any other action, and any protocol below 150068, has only the 4-byte length
                    // field and a short count in front of the records.
                    contentLen = 4 + global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT + this.getSerializedContentLength();
                }
            }
            
            if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("getSerializedLength");
                cTraceBuffer.appendDescr("ContentLen", contentLen);
                this.pTracer.trace(this, 9, cTraceBuffer);
                this.pTracer.pushTraceBuffer(cTraceBuffer);
            }
            
            return contentLen;
        }
        
        internal virtual int getContentLength() {
            // With no array there is nothing to write, so the length is 0 rather than a header
            // size.
            bool empty = !this.hasValues();
            int result;
            if (empty) {
                result = 0;
            } else {
                // Removes the 4-byte length field from the serialized size. getLength adds it
                // back, so getLength is 4 when hasValues is false.
                result = this.getSerializedLength() - 4;
            }
            return result;
        }
        
        internal virtual bool hasResu(int aIdx) {
            // Valid when the count is positive and aIdx is below it. It checks the count, not
            // pValues.Length, so after load stops early the count can include slots that were
            // never filled and are still null.
            return 0 < this.pNbElement && aIdx < this.pNbElement;
        }
        
        internal override int getSerializedContentLength() {
            // Zero means not yet computed. The sum is cached in pSerializedContentLength, and
            // setExtendValue resets it to 0 when the values change. Null slots add nothing.
            if (this.pSerializedContentLength == 0) {
                int wLen = 0;
                int count = this.pValues.Length;
                
                int idx = 0;
                while (true) {
                    if (idx >= count) {
                        break;
                    }
                    if (this.pValues[idx] != null) {
                        // Each record reports its own size, and wLen is added to the cache per
                        // record, so records of 7 and 5 bytes give 12.
                        wLen = this.pValues[idx].getSerializedLength();
                        if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                            global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                            cTraceBuffer.appendMethodName("getSerializedContentLength");
                            cTraceBuffer.appendDescr("wLen", wLen);
                            this.pValues[idx].addDescrInTB(cTraceBuffer);
                            this.pTracer.trace(this, 9, cTraceBuffer);
                            this.pTracer.pushTraceBuffer(cTraceBuffer);
                        }
                        this.pSerializedContentLength += wLen;
                    }
                    idx++;
                }
            }
            
            return this.pSerializedContentLength;
        }
        
        internal override void loadNbElements(byte[] aStream, int aOffset) {
            // From protocol 150069 up the count is a 4-byte int. Below that it is an unsigned
            // short, so at most 65535 elements.
            if (this.pRemoteProtocolNum >= 150069) {
                this.setNbElement(global::com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset));
                if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("loadNbElements");
                    cTraceBuffer.appendDescr("pNbElement", this.pNbElement);
                    cTraceBuffer.appendDescr("protocolVersion", this.pRemoteProtocolNum);
                    this.pTracer.trace(this, 9, cTraceBuffer);
                    this.pTracer.pushTraceBuffer(cTraceBuffer);
                }
            } else {
                this.setNbElement(global::com.lornetro.util.CBytesFacilities.bytesToUnsignedShort(aStream, aOffset));
                if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("loadNbElements");
                    cTraceBuffer.appendDescr("pNbElement", this.pNbElement);
                    cTraceBuffer.appendDescr("protocolVersion", this.pRemoteProtocolNum);
                    this.pTracer.trace(this, 9, cTraceBuffer);
                    this.pTracer.pushTraceBuffer(cTraceBuffer);
                }
            }
        }
        
        internal override int serializeContent(byte[] aStream, int aOffset) {
            // Writes each non-null record in order and returns the offset after the last one. Null
            // slots take no bytes, in line with getSerializedContentLength.
            int count = this.pValues.Length;
            
            int idx = 0;
            while (true) {
                if (idx >= count) {
                    break;
                }
                if (this.pValues[idx] != null) {
                    aOffset = this.pValues[idx].serialize(aStream, aOffset);
                }
                idx++;
            }
            
            return aOffset;
        }
        
        /// <summary>
        /// Stores one list element at aIdx, so the slot must already exist in pValues.
        /// </summary>
        private void setOneExtendValue(int aIdx, object aValue) {
            try {
                // Accepted raw values are wrapped in a new record. Objects that are already
                // CStructResu are stored as they are.
                if (global::com.lornetro.x3.comm.protocol.CStructResu.isAcceptedObject(aValue)) {
                    this.pValues[aIdx] = new global::com.lornetro.x3.comm.protocol.CStructResu(this.pTracer, this.pTraceThisExtendOn, aValue);
                } else {
                    if (aValue is global::com.lornetro.x3.comm.protocol.CStructResu) {
                        this.pValues[aIdx] = (global::com.lornetro.x3.comm.protocol.CStructResu)aValue;
                    } else {
                        string message = global::com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, global::java.lang.Object.instancehelper_getClass(aValue).getName(), global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)));
                        // The catch just below handles this exception, so the slot keeps its old
                        // content (null in a fresh array) and the caller's loop goes on with the
                        // next element.
                        throw new global::java.lang.ClassCastException(message);
                    }
                }
            } catch (global::System.Exception ex) {
                // Errors are mapped and traced under LIB_METHOD_SETEXTVALUE and are not rethrown.
                global::System.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                this.pTracer.trace(this, LIB_METHOD_SETEXTVALUE, mapped);
            }
        }
        
        /// <summary>
        /// Reads one extend from aStream. The layout is a 4-byte length field, then the count (an
        /// int from protocol 150069 up, an unsigned short below), then the records; for action 1077
        /// from protocol 150068 up, the two zero ints that serialize writes come first. On success it
        /// returns aOffset moved past the whole extend. If fewer than 4 bytes, or fewer than the
        /// announced size, are available, it returns aOffset unchanged and loads nothing.
        /// </summary>
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion) {
            // Size of the two-int prefix that serialize writes for action 1077 from protocol
            // 150068 up. It is 0 otherwise, in which case the length field sits at aOffset.
            int lead = (this.pRemoteProtocolNum >= 150068 && this.pActionId == 1077) ? 2 * global::com.lornetro.util.CBytesFacilities.LEN_OF_INT : 0;
            if (aAvailable >= lead + 4) {
                int lengthField = global::com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset + lead);
                // The length field does not count itself, so with no prefix a length field of 20
                // gives an extend of 24 bytes.
                int extendSize = lead + lengthField + 4;
                global::com.lornetro.x3.comm.protocol.CSegmentNodeExtended cSegmentNodeExtended;
                // The parent segment is told the extend size before the availability check, so it
                // knows the size even when the block has not fully arrived.
                if (this.getParentSegmentArgs() is global::com.lornetro.x3.comm.protocol.CSegmentNodeExtended) {
                    cSegmentNodeExtended = (global::com.lornetro.x3.comm.protocol.CSegmentNodeExtended)this.getParentSegmentArgs();
                    cSegmentNodeExtended.setSizeExtends(extendSize);
                }
                if (aAvailable >= extendSize) {
                    // A zero or negative length means there is no body: the count is not read, and
                    // razNbElements is called instead.
                    if (lengthField > 0) {
                        this.loadNbElements(aStream, aOffset + lead + 4);
                    } else {
                        this.razNbElements();
                    }
                    if (this.isTraceDebugOn()) {
                        global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                        cTraceBuffer.appendMethodName("load");
                        cTraceBuffer.appendDescr(LIB_NB_PARAMS, this.pNbElement);
                        cTraceBuffer.appendDescr(LIB_SIZE_AVAILABLE, aAvailable);
                        cTraceBuffer.appendDescr(LIB_SIZE_OF_EXTEND, extendSize);
                        this.pTracer.trace(this, 9, cTraceBuffer);
                        this.pTracer.pushTraceBuffer(cTraceBuffer);
                    }
                    int headerSize;
                    // Bytes in front of the first record: the length field and the count, plus the
                    // prefix added below.
                    if (this.pRemoteProtocolNum >= 150069) {
                        headerSize = 4 + global::com.lornetro.util.CBytesFacilities.LEN_OF_INT;
                    } else {
                        headerSize = 4 + global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT;
                    }
                    headerSize += lead;
                    // Rejects a count that is negative or larger than the bytes after the header,
                    // which bounds the array size before it is allocated. For example, if
                    // extendSize minus headerSize is 18, counts 0 to 18 pass and 19 is rejected.
                    // On rejection nothing is loaded and aOffset comes back unchanged.
                    if (this.pNbElement < 0 || this.pNbElement > global::System.Math.Max(0, extendSize - headerSize)) {
                        this.razNbElements();
                        return aOffset;
                    }
                    this.pValues = new global::com.lornetro.x3.comm.protocol.CStructResu[this.pNbElement];
                    int i = aOffset + headerSize;
                    int remaining = aAvailable - headerSize;
                    int resuSize = 0;
                    int j = 0;
                    // Each record measures itself with getStreamSize from the current position.
                    // The loop stops early when no bytes remain, leaving later slots null, and j
                    // ends as the number of records actually read.
                    while (j < this.pNbElement) {
                        if (!(remaining > 0)) {
                            break;
                        }
                        resuSize = global::com.lornetro.x3.comm.protocol.CStructResu.getStreamSize(aStream, i, remaining);
                        this.pValues[j] = new global::com.lornetro.x3.comm.protocol.CStructResu(this.pTracer, this.pTraceThisExtendOn, aStream, i, resuSize);
                        // Adds each record's null-byte count to the running total in pNbNullBytes.
                        this.pNbNullBytes += this.pValues[j].getNbNullBytes();
                        i += resuSize;
                        remaining -= resuSize;
                        j++;
                    }
                    if (this.isTraceCallsOn()) {
                        this.traceLoad(null, aStream, aOffset, aAvailable, extendSize);
                    }
                    this.setLoaded();
                    this.setNbReceivedElements(j);
                    // Advances by the announced extend size, not by the bytes the records used.
                    aOffset += extendSize;
                }
            }
            return aOffset;
        }
        
        public override global::java.lang.StringBuilder addDescrInSB(
                    global::java.lang.StringBuilder aSB) {
            // Writes the definition info, the count, then each of the first pNbElement entries
            // separated by ';'. With 2 entries and the second slot null, the tail reads ";Resu[1]
            // is null]".
            aSB.append(' ').append(this.pNodeDefinitionExtend.getInfo()).append("=[");
            global::com.lornetro.util.CStringFacilities.addInStringAttributs(aSB, LIB_NB_RESUS, this.pNbElement);
            if (this.pNbElement > 0) {
                int idx = 0;
                while (idx < this.pNbElement) {
                    if (idx > 0) {
                        aSB.append(';');
                    }
                    this.addDescrInSB(aSB, idx);
                    idx++;
                }
            }
            
            aSB.append(']');
            return aSB;
        }
        
        public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB) {
            // Same layout as addDescrInSB, with the count written through appendDescr.
            aTB.append(' ').append(this.pNodeDefinitionExtend.getInfo()).append("=[");
            aTB.appendDescr(LIB_NB_RESUS, this.pNbElement);
            if (this.pNbElement > 0) {
                int idx = 0;
                while (idx < this.pNbElement) {
                    if (idx > 0) {
                        aTB.append(';');
                    }
                    this.addDescrInTB(aTB, idx);
                    idx++;
                }
            }
            
            aTB.append(']');
            return aTB;
        }
        
        internal override int getLength() {
            // Full size, with the 4-byte length field added back to the content length.
            return 4 + this.getContentLength();
        }
        
        public virtual global::com.lornetro.x3.comm.protocol.CStructResu getResu(int aIdx) {
            bool exists = this.hasResu(aIdx);
            global::com.lornetro.x3.comm.protocol.CStructResu result;
            if (exists) {
                // Can still be null for a slot that was never filled.
                result = this.pValues[aIdx];
            } else {
                result = null;
            }
            return result;
        }
        
        public override string getStringValue(int aIdx) {
            // Checks both the index against the count and the slot itself. A slot left empty by a
            // short load or a rejected list element therefore yields null rather than a null
            // dereference.
            bool hasValue = this.hasResu(aIdx) && this.pValues[aIdx] != null;
            string result;
            if (hasValue) {
                result = this.pValues[aIdx].getValue();
            } else {
                result = null;
            }
            return result;
        }
        
        public override string getTruncatedPrintableValue(int aIdx) {
            bool hasValue = this.hasResu(aIdx) && this.pValues[aIdx] != null;
            string result;
            if (hasValue) {
                // Same checks as getStringValue, but returns the record's truncated printable
                // form.
                result = this.pValues[aIdx].getTruncatedPrintableValue();
            } else {
                result = null;
            }
            return result;
        }
        
        internal override string getValue() {
            bool empty = !this.hasValues();
            string result;
            if (empty) {
                result = null;
            } else {
                // Joins every slot of the array, not just the first pNbElement, with ';'. A null
                // slot leaves an empty field, so values a, null, c give "a;;c".
                int count = this.pValues.Length;
                global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
                
                int idx = 0;
                while (true) {
                    if (idx >= count) {
                        break;
                    }
                    if (idx > 0) {
                        stringBuilder.append(';');
                    }
                    if (this.pValues[idx] != null) {
                        stringBuilder.append(this.pValues[idx].getValue());
                    }
                    idx++;
                }
                
                result = stringBuilder.toString();
            }
            return result;
        }
        
        public virtual global::com.lornetro.x3.comm.protocol.CStructResu[] getValues() {
            // The same live array that getResusInArray returns.
            return this.pValues;
        }
        
        internal virtual bool hasResu() {
            // True only when the count is positive, whatever the array holds.
            return this.pNbElement > 0;
        }
        
        internal override int serialize(byte[] aStream, int aOffset) {
            if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("serialize");
                cTraceBuffer.appendDescr("aOffset", aOffset);
                cTraceBuffer.appendDescr("protocolVersion", this.pRemoteProtocolNum);
                this.pTracer.trace(this, 9, cTraceBuffer);
                this.pTracer.pushTraceBuffer(cTraceBuffer);
            }
            
            // Writes the two-int prefix of zeros that load skips through its lead for action 1077.
            if (this.pRemoteProtocolNum >= 150068 && this.pActionId == 1077) {
                aOffset = global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, 0);
                aOffset = global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, 0);
                if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("serializeNullExtends");
                    cTraceBuffer.appendDescr("aOffset", aOffset);
                    this.pTracer.trace(this, 9, cTraceBuffer);
                    this.pTracer.pushTraceBuffer(cTraceBuffer);
                }
            }
            
            if (this.pRemoteProtocolNum >= 150069 && this.pActionId == 1077) {
                // The length field covers the count field and the records but not itself, which is
                // why load adds 4 back when it computes the extend size.
                aOffset = global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, this.getSerializedContentLength() + global::com.lornetro.util.CBytesFacilities.LEN_OF_INT);
                aOffset = global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, countNonNull(this.pValues));
            } else {
                aOffset = global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, this.getSerializedContentLength() + global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT);
                // Below 150069, or for any other action, the count is written as a short, so the
                // length field adds LEN_OF_SHORT.
                aOffset = global::com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, countNonNull(this.pValues));
            }
            
            if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("number of value");
                cTraceBuffer.appendDescr("aOffset", aOffset);
                this.pTracer.trace(this, 9, cTraceBuffer);
                this.pTracer.pushTraceBuffer(cTraceBuffer);
            }
            // The records follow the header directly, and the returned offset marks the end of the
            // whole extend.
            aOffset = this.serializeContent(aStream, aOffset);
            return aOffset;
        }
        
        internal override void setExtendValue(object aValue, int protocolVersion) {
            try {
                // Clears the cached content length so the next size query sums the new records.
                this.pSerializedContentLength = 0;
                if (aValue is global::com.lornetro.x3.comm.protocol.CNodeArgTblResu || aValue is global::com.lornetro.x3.comm.protocol.CNodeArgTblResuOld || aValue is global::com.lornetro.x3.comm.protocol.CNodeArgTblResuAct) {
                    // Takes the other table's array reference instead of copying it, so later
                    // changes to either table's slots show in both.
                    this.pValues = ((global::com.lornetro.x3.comm.protocol.CNodeArgTblResu)aValue).pValues;
                } else if (aValue is global::java.util.ArrayList) {
                    global::java.util.ArrayList arrayList = (global::java.util.ArrayList)aValue;
                    int count = arrayList.size();
                    // The count is taken from the list size, so elements rejected by
                    // setOneExtendValue leave null slots that are still counted.
                    this.pNbElement = count;
                    this.pValues = new global::com.lornetro.x3.comm.protocol.CStructResu[this.pNbElement];
                    int idx = 0;
                    while (true) {
                        if (idx >= count) {
                            break;
                        }
                        this.setOneExtendValue(idx, arrayList.get(idx));
                        idx++;
                    }
                } else if (aValue is byte[]) {
                    byte[] bytes = (byte[])aValue;
                    // Raw bytes are parsed from offset 0, with the whole array treated as
                    // available. load returns normally on a block that is too short, so that case
                    // loads nothing and traces no error.
                    this.load(bytes, 0, bytes.Length, protocolVersion);
                } else {
                    string message = global::com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, global::java.lang.Object.instancehelper_getClass(aValue).getName(), global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)));
                    // Caught below like every error here, so an unsupported type is traced and the
                    // current values are kept.
                    throw new global::java.lang.ClassCastException(message);
                }
            } catch (global::System.Exception ex) {
                global::System.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                this.pTracer.trace(this, LIB_METHOD_SETEXTVALUE, mapped);
            }
        }
        
        public virtual void setResu(int aIdx, int aTypeX3, string aValue) {
            // aIdx must lie inside the existing array. The cached content length is left as it is.
            this.pValues[aIdx] = new global::com.lornetro.x3.comm.protocol.CStructResu(this.pTracer, aTypeX3, aValue);
        }
    }
}
