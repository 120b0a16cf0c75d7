/*
 * Holds a table of short values as an extend node and converts it to and from a byte stream. The
 * wire layout is a 4-byte int content length, then a count short, then each value as a short. load
 * reads the prefix and tells the parent segment the extend size. It reconciles the announced count
 * with the byte size through adjustNbElement, checks that the count fits, and fills pValues.
 * serialize writes the prefix and the count, then calls serializeContent for the values.
 * getSerializedLength and getLength report sizes, and setExtendValue accepts another table node, a
 * list or raw bytes, so pValues and pNbElement are the state every accessor reads.
 */
namespace com.lornetro.x3.comm.protocol {
    using System;
    using System.Runtime.CompilerServices;
    using com.lornetro.tracecli;
    using com.lornetro.util;
    using com.lornetro.x3.comm.util;
    using IKVM.Attributes;
    using IKVM.Runtime;
    
    
    /// <summary>
    /// Each value is kept in an int slot but is read and written on the wire as a short, so values
    /// outside short range are truncated when converted or written.
    /// </summary>
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
            "com.lornetro.util.IDescriber",
            "com.lornetro.tracecli.ITraceDescriber"})]
    public class CNodeExtendTblShort : com.lornetro.x3.comm.protocol.CNodeExtendTbl, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber {
		// All arguments go to the base constructor and no state is added here. pValues stays null
		// until load or setExtendValue runs, so any method reading its Length throws before then.
		internal CNodeExtendTblShort(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

        
        // Trace label for the corrected count that adjustNbElement records next to the announced
        // one.
        internal const string LIB_ADJUSTED_NB_PARAMS = "adjustedNbElemnt";
        
        internal const string LIB_METHOD_ADJUST = "adjustNbElements";
        
        internal const string LIB_NB_SHORTS = "nbShorts";
        
        // Filled by load, by setExtendValue, or shared with a source node. Its length, not
        // pNbElement, is the count that serialize writes.
        protected internal int[] pValues;
        
        [LineNumberTable(146)]
        public virtual int[] getShortsInArray() {
            return this.pValues;
        }
        
        [LineNumberTable(218)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool hasElement() {
            // Goes through getNbElement, while hasValues reads pNbElement directly. Both are false
            // at zero, but a negative count makes this true and hasValues false.
            return this.getNbElement() == 0 ? false : true;
        }
        
        [LineNumberTable(228)]
        internal override bool hasValues() {
            return this.pNbElement > 0;
        }
        
        [LineNumberTable(new byte[] {
                159, 111, 130, 105, 136, 120, 109, 109, 110, 112, 
                173})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getSerializedLength() {
            // Size is the int length prefix, then the count short, then the values. Example: 3
            // values give 4 + 2 + 6 = 12.
            int serializedLength = 4 + (int)com.lornetro.util.CBytesFacilities.LEN_OF_SHORT + this.getSerializedContentLength();
            // Tracing needs both this extend's own flag and level 9 to pass the filter. The buffer
            // is popped, filled, and pushed back so it can be reused.
            if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                com.lornetro.tracecli.CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("getSerializedLength");
                traceBuffer.appendDescr("ContentLen", serializedLength);
                this.pTracer.trace(this, 9, traceBuffer);
                this.pTracer.pushTraceBuffer(traceBuffer);
            }
            return serializedLength;
        }
        
        [LineNumberTable(new byte[] {
                159, 123, 98, 105, 163})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int getContentLength() {
            // With no values, the length is 0 instead of the full serialized size.
            if (!this.hasValues()) {
                return 0;
            }
            // The result excludes the 4-byte prefix but keeps the count short. Example: 3 values
            // give 12 - 4 = 8.
            return this.getSerializedLength() - 4;
        }
        
        [LineNumberTable(115)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getSerializedContentLength() {
            // Counts only the value bytes, without the count short, and uses the array length
            // rather than pNbElement.
            return this.pValues.Length * (int)com.lornetro.x3.comm.protocol.CNodeArgShort.STREAM_LENGTH;
        }
        
        [LineNumberTable(new byte[] {
                159, 129, 130, 169, 127, 3, 113, 109, 105, 109, 
                109, 115, 110, 112, 141, 170})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void adjustNbElement(int aSizeOfContent) {
            // aSizeOfContent includes the leading count short, so it is removed here. Example:
            // content 8 gives 6 bytes of values.
            int sizeOfValues = aSizeOfContent - (int)com.lornetro.util.CBytesFacilities.LEN_OF_SHORT;
            // The hasElement guard also keeps the modulo below from dividing by zero when the
            // count is 0.
            if (this.hasElement()) {
                // Only when the value bytes divide evenly by the announced count is the count
                // replaced by bytes divided by short length. Example: 6 bytes and count 3 give 3,
                // so nothing changes. 6 bytes and count 2 give 3, and the count becomes 3.
                if (sizeOfValues % this.getNbElement() == 0) {
                    int adjustedNbElement = sizeOfValues / (int)com.lornetro.util.CBytesFacilities.LEN_OF_SHORT;
                    // A differing count is traced at debug level and then stored through
                    // setNbElement. load checks it against contentLength afterwards.
                    if (adjustedNbElement != this.getNbElement()) {
                        if (this.isTraceDebugOn()) {
                            com.lornetro.tracecli.CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
                            traceBuffer.appendMethodName(LIB_METHOD_ADJUST);
                            traceBuffer.appendDescr(LIB_NB_PARAMS, this.pNbElement);
                            traceBuffer.appendDescr(LIB_ADJUSTED_NB_PARAMS, adjustedNbElement);
                            this.pTracer.trace(this, 9, traceBuffer);
                            this.pTracer.pushTraceBuffer(traceBuffer);
                        }
                        this.setNbElement(adjustedNbElement);
                    }
                }
            }
        }
        
        [LineNumberTable(new byte[] {
                159, 50, 130, 105, 99, 229, 74, 146, 135})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int serializeContent(byte[] aStream, int aOffset) {
            // Writes only the values, not the prefix or the count, which serialize writes first.
            // Returns the offset just past the last value.
            int nbValues = this.pValues.Length;
            int index = 0;
            for (; index < nbValues; index = index + 1) {
                // appendShortInBuffer returns the next free offset, which the loop carries
                // forward. Example: starting at 10 with 3 values ends at 16.
                aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, this.pValues[index]);
            }
            return aOffset;
        }
        
        [LineNumberTable(new byte[] {
                159, 33, 66, 105, 121, 105, 121, 105, 121, 105, 
                118, 105, 118, 105, 150, 103, 108, 11, 255, 2, 
                70, 3, 98, 147})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void setOneExtendValue(int aIdx, object aValue) {
            // A failed conversion is only traced and not thrown, so the slot keeps its previous
            // value, which is 0 in a freshly allocated array.
            try {
                // The caller must have sized pValues beyond aIdx. An out-of-range index is caught
                // below and traced like a failed conversion.
                if (aValue is string) {
                    // parseShort throws on text outside short range. The numeric wrappers below
                    // instead truncate through shortValue.
                    this.pValues[aIdx] = java.lang.Short.parseShort((string)aValue);
                }
                else {
                    if (aValue is java.lang.Byte) {
                        // Byte and Short widen exactly, while Integer, Long and Double narrow to
                        // 16 bits. Example: Integer 70000 becomes 4464, and Double 3.9 becomes 3.
                        this.pValues[aIdx] = ((java.lang.Byte)aValue).shortValue();
                    }
                    else {
                        if (aValue is java.lang.Short) {
                            this.pValues[aIdx] = ((java.lang.Short)aValue).shortValue();
                        }
                        else {
                            if (aValue is java.lang.Integer) {
                                this.pValues[aIdx] = ((java.lang.Integer)aValue).shortValue();
                            }
                            else {
                                if (aValue is java.lang.Long) {
                                    this.pValues[aIdx] = ((java.lang.Long)aValue).shortValue();
                                }
                                else {
                                    if (aValue is java.lang.Double) {
                                        this.pValues[aIdx] = ((java.lang.Double)aValue).shortValue();
                                    }
                                    else {
                                        // Any other type gets a ClassCastException with both class
                                        // names, which the catch below turns into a trace entry,
                                        // so the caller never sees it.
                                        string message = com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
                                        throw new java.lang.ClassCastException(message);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                // MapException gives the .NET exception its Java form for the tracer. The error
                // stops here and does not propagate.
                Exception error = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                this.pTracer.trace(this, LIB_METHOD_SETEXTVALUE, error);
            }
        }
        
        [LineNumberTable(new byte[] {
                159, 82, 162, 136, 137, 101, 110, 109, 230, 70, 
                232, 71, 101, 141, 167, 108, 109, 109, 115, 110, 
                110, 112, 173, 136, 146, 171, 100, 107, 186, 169, 
                105, 204, 231, 72, 137, 250, 74, 227, 55, 163, 
                180, 119, 107, 201})]
        [ThrowsAttribute(new string[] {
                "com.lornetro.x3.comm.util.CCommException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion) {
            // With fewer than 4 bytes, or fewer than the full extend, nothing is read and aOffset
            // comes back unchanged, so callers can tell by the offset that no progress was made.
            if (aAvailable >= 4) {
                // The int read here counts only the bytes after itself: the count short plus the
                // values.
                int contentLength = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset);
                // The upper bound keeps contentLength + 4 below int.MaxValue, so extendLength
                // cannot wrap negative.
                if (contentLength < 0 || contentLength > int.MaxValue - 4) {
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "can't load table of shorts extend. invalid content length: " + contentLength);
                }
                int extendLength = contentLength + 4;
                // The parent is told the full extend size before the body is checked against
                // aAvailable, so it learns the size even when the body has not fully arrived.
                if (this.getParentSegmentArgs() is com.lornetro.x3.comm.protocol.CSegmentNodeExtended) {
                    ((com.lornetro.x3.comm.protocol.CSegmentNodeExtended)this.getParentSegmentArgs()).setSizeExtends(extendLength);
                }
                if (aAvailable >= extendLength) {
                    try {
                        // A zero content length holds not even the count short, so razNbElements
                        // is called instead of reading a count.
                        if (contentLength > 0) {
                            // The count short sits right after the 4-byte prefix.
                            this.loadNbElements(aStream, aOffset + 4);
                        }
                        else {
                            this.razNbElements();
                        }
                        if (this.isTraceDebugOn()) {
                            com.lornetro.tracecli.CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
                            traceBuffer.appendMethodName("load");
                            traceBuffer.appendDescr(LIB_NB_PARAMS, this.pNbElement);
                            traceBuffer.appendDescr(LIB_SIZE_AVAILABLE, aAvailable);
                            traceBuffer.appendDescr(LIB_SIZE_OF_EXTEND, extendLength);
                            this.pTracer.trace(this, 9, traceBuffer);
                            this.pTracer.pushTraceBuffer(traceBuffer);
                        }
                        // Runs before the bound check below, so a count changed here is validated
                        // too.
                        this.adjustNbElement(contentLength);
                        // Rejects a count that cannot fit: the count short plus pNbElement shorts
                        // must lie within contentLength. Example: with contentLength 8 and
                        // STREAM_LENGTH 2, at most 3 values pass, since (3+1)*2 = 8. The cast to
                        // long keeps the product from overflowing.
                        if (this.pNbElement < 0 || (this.pNbElement > 0 && ((long)this.pNbElement + 1L) * (int)com.lornetro.x3.comm.protocol.CNodeArgShort.STREAM_LENGTH > contentLength)) {
                            throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "invalid number of shorts: " + this.pNbElement + " for content length: " + contentLength);
                        }
                        // A count of 0 gives an empty array, so later Length reads return 0
                        // instead of throwing.
                        this.pValues = new int[this.pNbElement];
                        // Values start after the 4-byte prefix and the count short, which
                        // loadNbElements read at aOffset + 4.
                        int valuesOffset = aOffset + 4 + (int)com.lornetro.x3.comm.protocol.CNodeArgShort.STREAM_LENGTH;
                        int index = 0;
                        for (; index < this.pNbElement; index = index + 1) {
                            // Each value sits STREAM_LENGTH bytes after the previous one. Example:
                            // with aOffset 0 and 3 values, they are read at 6, 8 and 10.
                            this.pValues[index] = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, valuesOffset + index * (int)com.lornetro.x3.comm.protocol.CNodeArgShort.STREAM_LENGTH);
                        }
                        if (this.isTraceCallsOn()) {
                            this.traceLoad(null, aStream, aOffset, aAvailable, extendLength);
                        }
                        this.setLoaded();
                        // index equals pNbElement here because the loop always runs to completion.
                        this.setNbReceivedElements(index);
                        // Skips the whole extend, including any bytes that contentLength covers
                        // beyond the last value read.
                        aOffset = aOffset + extendLength;
                    }
                    catch (Exception e) {
                        // Every failure in the try block is caught here, including the
                        // CCommException thrown for a bad count, and rethrown as a new
                        // CCommException that keeps the original as its cause.
                        Exception cause = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                        com.lornetro.x3.comm.util.CCommException commException = new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "can't load table of shorts extend. " + java.lang.Object.instancehelper_getClass(cause).toString());
                        commException.initCause(cause);
                        throw commException;
                    }
                }
            }
            return aOffset;
        }
        
        [LineNumberTable(91)]
        public virtual int getIntValue(int aIdx) {
            // Returns the raw slot. An index outside the array throws from the array access
            // itself.
            return this.pValues[aIdx];
        }
        
        [LineNumberTable(103)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getLength() {
            // With no values, getContentLength is 0 and the result is just 4. Example: 3 values
            // give 4 + 8 = 12.
            return 4 + this.getContentLength();
        }
        
        [LineNumberTable(new byte[] {
                159, 104, 162, 105, 104, 99, 101, 122, 135})]
        [SignatureAttribute("()Ljava/util/ArrayList<Ljava/lang/Integer;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.ArrayList getShortsInList() {
            // Boxes each value into a new list, so changing the list does not change pValues.
            int nbValues = this.pValues.Length;
            java.util.ArrayList shorts = new java.util.ArrayList(nbValues);
            int index = 0;
            for (; index < nbValues; index = index + 1) {
                shorts.add(new java.lang.Integer(this.pValues[index]));
            }
            return shorts;
        }
        
        [LineNumberTable(173)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getStringValue(int aIdx) {
            // Gives the slot's decimal text, for example -5 gives "-5".
            return java.lang.String.valueOf(this.pValues[aIdx]);
        }
        
        [LineNumberTable(new byte[] {
                159, 96, 98, 105, 163, 105, 103, 99, 101, 101, 
                138, 112, 135})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string getValue() {
            // With a count of zero, null is returned rather than an empty string.
            if (!this.hasValues()) {
                return null;
            }
            // The guard checks pNbElement, but the loop runs over the array length.
            int nbValues = this.pValues.Length;
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            int index = 0;
            for (; index < nbValues; index = index + 1) {
                // Values are joined with ';'. Example: {1,2,3} gives "1;2;3".
                if (index > 0) {
                    builder.append(';');
                }
                builder.append(this.pValues[index]);
            }
            return builder.toString();
        }
        
        [LineNumberTable(206)]
        public virtual int[] getValues() {
            // Returns the same live array as getShortsInArray.
            return this.pValues;
        }
        
        [LineNumberTable(new byte[] {
                159, 59, 130, 120, 109, 109, 110, 112, 205, 233, 
                69, 100, 44, 232, 69, 139, 139})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int serialize(byte[] aStream, int aOffset) {
            // Traces the start offset only when this extend's flag is on and level 9 passes the
            // filter.
            if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9)) {
                com.lornetro.tracecli.CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("serialize");
                traceBuffer.appendDescr("aOffset", aOffset);
                this.pTracer.trace(this, 9, traceBuffer);
                this.pTracer.pushTraceBuffer(traceBuffer);
            }
            int nbValues = this.pValues.Length;
            // The prefix holds content plus count, not its own 4 bytes, matching how load computes
            // extendLength = contentLength + 4.
            aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, this.getSerializedContentLength() + (int)com.lornetro.util.CBytesFacilities.LEN_OF_SHORT);
            // The count written is the array length, not pNbElement, so the two must agree for
            // load to read back the same table.
            aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, nbValues);
            // serializeContent continues right after the count short and returns the final offset,
            // which becomes the result.
            aOffset = this.serializeContent(aStream, aOffset);
            return aOffset;
        }
        
        [LineNumberTable(new byte[] {
                159, 42, 98, 105, 183, 105, 104, 136, 104, 146, 
                99, 101, 111, 135, 107, 104, 109, 99, 103, 108, 
                11, 255, 4, 70, 3, 99, 148})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void setExtendValue(object aValue, int protocolVersion) {
            try {
                // The source table's pValues is read directly, and pNbElement is taken from its
                // length.
                if (aValue is CNodeArgTblShort) {
                    // The array is shared with the source node, not copied, so later changes on
                    // either side show on both.
                    this.pValues = ((CNodeArgTblShort)aValue).pValues;
                    this.pNbElement = this.pValues.Length;
                }
                else {
                    if (aValue is java.util.ArrayList) {
                        java.util.ArrayList values = (java.util.ArrayList)aValue;
                        int nbValues = values.size();
                        // pNbElement is set here to match the new array.
                        this.pNbElement = nbValues;
                        this.pValues = new int[this.pNbElement];
                        int index = 0;
                        for (; index < nbValues; index = index + 1) {
                            // Each element is converted on its own. A failing element is traced,
                            // its slot stays 0, and the remaining elements are still set.
                            this.setOneExtendValue(index, values.get(index));
                        }
                    }
                    else {
                        if (aValue is byte[]) {
                            byte[] stream = (byte[])aValue;
                            int streamLength = stream.Length;
                            // A byte array is read as a complete wire extend, prefix included,
                            // starting at offset 0.
                            this.load(stream, 0, streamLength, protocolVersion);
                        }
                        else {
                            string message = com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
                            throw new java.lang.ClassCastException(message);
                        }
                    }
                }
            }
            catch (Exception e) {
                Exception error = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                // Every failure here, whether a wrong type or a load error, ends as a trace entry
                // under LIB_METHOD_SETEXTVALUE, and the caller receives no signal.
                this.pTracer.trace(this, LIB_METHOD_SETEXTVALUE, error);
            }
        }
    }
}
