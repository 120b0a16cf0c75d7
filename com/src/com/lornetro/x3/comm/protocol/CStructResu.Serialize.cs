/*
 * Holds the serialization, comparison and value-setting helpers of CStructResu, a value tagged
 * with a type code (pTypeX3) whose content sits in parallel fields: pValue as text, pIntValue,
 * pBlobValue, pDecimalValue, pDateValue/pTimeValue and pMimeType. Each serializer writes a leading
 * byte into a caller-supplied array, either a marker (3 for dates, 4 for clobs and blobs) or, for
 * decimals, a size byte, then the payload, and returns the next free offset for the caller to
 * chain. Setters first clear every field through razValue, so pTypeX3 must be assigned before that
 * call. Parse or encoding failures do not propagate. Each setter stores a fallback value and a
 * debug message instead. Optional traces borrow a buffer from pTracer and push it back after use.
 */
namespace com.lornetro.x3.comm.protocol {
    public partial class CStructResu : java.lang.Object, java.lang.Cloneable.__Interface, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber {
        /// <summary>
        /// True only when getPrintableValue returns a non-null string longer than LEN_OF_DESCR, so
        /// a null value never counts as truncated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 105, 98, 104 })]
        private bool isPrintableValueTruncated() {
            var printable = getPrintableValue();
            return printable != null && java.lang.String.instancehelper_length(printable) > LEN_OF_DESCR;
        }

        /// <summary>
        /// Maps a missing blob to -1 rather than 0 so compareBlob can tell a null blob from an
        /// empty array; getBlobLength maps null to 0 for serialization instead.
        /// </summary>
        [IKVM.Attributes.LineNumberTable(2692)]
        private int getComparableBlobLength() => pBlobValue == null ? -1 : pBlobValue.Length;

        [IKVM.Attributes.LineNumberTable(2657)]
        public virtual byte[] getBytesValue() => pBlobValue;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 157, 39, 66, 136, 100, 101, 131, 131, 102, 163, 99, 101, 110, 131, 135 })]
        private bool compareBlob(byte[] aBlobValue) {
            int length = getComparableBlobLength();
            // A null argument matches only when this blob is null too; an empty array can never
            // match a null blob because -1 is never an array length.
            if (aBlobValue == null) return length == -1;
            // Once lengths are equal and the argument is non-null, pBlobValue is non-null and both
            // arrays have at least length entries, so the loop cannot overrun either one.
            if (length != aBlobValue.Length) return false;
            for (int index = 0; index < length; ++index) {
                if ((int)pBlobValue[index] != (int)aBlobValue[index])
                    return false;
            }

            return true;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 6, 162, 104 })]
        public virtual void setDebugInfo(string aDebugInfo) => pDebugInfo = aDebugInfo;

        /// <summary>
        /// "]]&gt;" closes an XML CDATA section, so a value containing it cannot go into a single
        /// CDATA block as is; a null pValue reports false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(3091)]
        private bool hasCDataEndTag() => pValue != null && java.lang.String.instancehelper_indexOf(pValue, "]]>") > -1;

        /// <summary>
        /// BigInteger.toString keeps a leading '-' for negative decimals, which is why callers
        /// strip or discount one character; pDecimalValue must be non-null here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(2723)]
        private string getDecimalUnscaledValue() => pDecimalValue.unscaledValue().toString();

        /// <summary>
        /// Counts the base-100 bytes needed for the digits, two decimal digits per byte, with one
        /// extra byte when the digit count or the exponent (digits minus scale) is odd.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 170, 129, 67, 136, 100, 165, 148, 133, 149, 134, 104, 167 })]
        private int getSerializedDcbMantiseLength(string aUnScaledValue, bool aPositiv, int aScale) {
            int positiv = aPositiv ? 1 : 0;
            int nbDigit = java.lang.String.instancehelper_length(aUnScaledValue);
            // The sign character of a negative unscaled value is not a digit and must not be
            // counted.
            if (positiv == 0)
                --nbDigit;
            int nbDigitPair = nbDigit % 2 == 0 ? 1 : 0;
            int expo = nbDigit - aScale;
            int expoPair = expo % 2 == 0 ? 1 : 0;
            int mantiseLength = nbDigit / 2;
            // Example: "12345" with scale 2 (123.45) gives nbDigit 5 and expo 3, both odd, so 5/2
            // = 2 plus 1 gives 3 bytes, split as 1 | 23 | 45 by serializeDCB. "1234" with scale 2
            // gives 2 bytes.
            if (nbDigitPair == 0 || expoPair == 0)
                ++mantiseLength;
            return mantiseLength;
        }

        /// <summary>
        /// The result is mantissa bytes plus one exponent byte, the same number serializeDCB writes
        /// as its first byte; that size byte itself is not included.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 177, 162, 116, 104, 109, 107, 166, 115, 110, 110, 112, 111, 120, 111, 111, 113, 206 })]
        private int getSerializedDcbLength() {
            int positiv = pDecimalValue.signum() <= -1 ? 0 : 1;
            string unScaledValue = getDecimalUnscaledValue();
            int scale = pDecimalValue.scale();
            int mantiseLength = getSerializedDcbMantiseLength(unScaledValue, positiv != 0, scale);
            int serializedLength = mantiseLength + 1;
            // Each popTraceBuffer is matched by pushTraceBuffer, returning the borrowed buffer to
            // the tracer.
            if (pTracer.traceLevelFilter(9)) {
                com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
                ctraceBuffer.appendMethodName("getSerializedDcbLength");
                ctraceBuffer.appendDescr("SerializedLength", serializedLength);
                ctraceBuffer.appendDescr("Positiv", positiv != 0);
                ctraceBuffer.appendDescr("UnScaledValue", new string[] { unScaledValue });
                ctraceBuffer.appendDescr("Scale", scale);
                ctraceBuffer.appendDescr("MantiseLength", mantiseLength);
                pTracer.trace(this, 9, ctraceBuffer);
                pTracer.pushTraceBuffer(ctraceBuffer);
            }
            return serializedLength;
        }

        [IKVM.Attributes.LineNumberTable(2648)]
        private int getBlobLength() => pBlobValue == null ? 0 : pBlobValue.Length;

        /// <summary>
        /// Type 0 prints as the NULL constant and X3TYP_LIBELLE as ".x" followed by the integer, so
        /// 12 prints ".x12"; every other type returns pValue unchanged, possibly null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 184, 98, 153, 135, byte.MaxValue, 4, 73 })]
        private string getPrintableValue() {
            switch (pTypeX3) {
                case 0:
                    return NULL;
                case X3TYP_LIBELLE:
                    return new java.lang.StringBuilder().append(".x").append(pIntValue).toString();
                default:
                    return pValue;
            }
        }

        /// <summary>
        /// Requires the blob type as well as bytes, so a non-blob value holding stray bytes reports
        /// false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(3084)]
        public virtual bool hasBlobValue() => isBlob() && pBlobValue != null && pBlobValue.Length > 0;

        [IKVM.Attributes.LineNumberTable(3155)]
        public virtual bool isBlob() => pTypeX3 == X3TYP_BLOB;

        [IKVM.Attributes.LineNumberTable(3169)]
        public virtual bool isDate() => pTypeX3 == X3TYP_DATE;

        [IKVM.Attributes.LineNumberTable(3186)]
        public virtual bool isDCB() => pTypeX3 == X3TYP_DCB;

        [IKVM.Attributes.LineNumberTable(3193)]
        public virtual bool isInt() => pTypeX3 == X3TYP_INT;

        [IKVM.Attributes.LineNumberTable(3229)]
        public virtual bool isShort() => pTypeX3 == X3TYP_SHORT;

        /// <summary>
        /// Turns a type code into its ADX MIME constant; any code without its own case, including
        /// 0's neighbours and unknown codes, yields MIME_ADX_UNKNOWN.
        /// </summary>
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 11, 98, 159, 45, 135, 135, 135, 135, 135, 135, 199 })]
        private static string calcMimeType(int aTypeX3) {
            switch (aTypeX3) {
                case 0:
                    return MIME_ADX_NULL;
                case X3TYP_STRU:
                    return MIME_ADX_STRU;
                case X3TYP_DCB:
                    return MIME_ADX_DCB;
                case X3TYP_LIBELLE:
                    return MIME_ADX_LIBELLE;
                case X3TYP_SHORT:
                    return MIME_ADX_SHORT;
                case X3TYP_INT:
                    return MIME_ADX_INT;
                case X3TYP_DATE:
                    return MIME_ADX_DATE;
                default:
                    return MIME_ADX_UNKNOWN;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 99, 66, 106 })]
        public virtual void razDebugInfo() => setDebugInfo(null);

        /// <summary>
        /// Writes a decimal as a size byte, a biased base-100 exponent byte and mantissa bytes,
        /// each holding two decimal digits (0 to 99). Returns the offset after the last mantissa
        /// byte. The mantissa length comes from getSerializedDcbMantiseLength, so both methods must
        /// keep the same pairing rules.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 49, 98, 136, 148, 141, 139, 100, 169, 137, 150, 135, 246, 70, 231, 69, 106, 199, 126, 110, 110, 111, 121, 120, 112, 112, 112, 112, 112, 113, 238, 72, 119, 121, 199, 126, 110, 110, 120, 112, 111, 118, 45, 135, 113, 206, 105, 132, 100, 145, 106, 141, 142, 126, 110, 110, 112, 112, 121, 127, 2, 113, 206, 101, 103, 172, 232, 69, 100, 104, 205, 232, 69, 100, 104, 111, 137, 207, 126, 110, 110, 127, 0, 127, 0, 113, 113, 105, 110, 118, 39, 135, 113, 105, 110, 118, 39, 135, 113, 206, 140, 140, 140 })]
        private int serializeDCB(byte[] aStream, int aOffset) {
            string unScaledValue = getDecimalUnscaledValue();
            int positiv = pDecimalValue.signum() <= -1 ? 0 : 1;
            int scale = pDecimalValue.scale();
            int mantiseLength = getSerializedDcbMantiseLength(unScaledValue, positiv != 0, scale);
            // Only the sign is removed here; the sign is encoded later in the exponent bias and
            // the complemented mantissa.
            if (positiv == 0)
                unScaledValue = java.lang.String.instancehelper_substring(unScaledValue, 1);
            int nbDigit = java.lang.String.instancehelper_length(unScaledValue);
            int nbDigitPair = nbDigit % 2 == 0 ? 1 : 0;
            int expo = nbDigit - scale;
            int expoPair = expo % 2 == 0 ? 1 : 0;
            // The exponent in base 100 is half the decimal exponent, rounded up when positive and
            // odd: expo 3 gives 2, expo 2 gives 1. Integer division truncates toward zero, so expo
            // -1 gives 0.
            int power = expo / 2;
            if (expo > 0 && expoPair == 0)
                ++power;
            com.lornetro.tracecli.CTraceBuffer ctraceBuffer;
            if (pTraceThisResuOn && pTracer.traceLevelFilter(TDO_CLOB)) {
                ctraceBuffer = pTracer.popTraceBuffer();
                ctraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                ctraceBuffer.appendDescr(LIB_POSITIF, positiv != 0);
                ctraceBuffer.appendDescr("Scale", pDecimalValue.scale());
                ctraceBuffer.appendDescr("UnScaledValue", new string[] { unScaledValue });
                ctraceBuffer.appendDescr("NbDigit", nbDigit);
                ctraceBuffer.appendDescr("NbDigitPair", nbDigitPair != 0);
                ctraceBuffer.appendDescr(LIB_EXPO, expo);
                ctraceBuffer.appendDescr("ExpoPair", expoPair != 0);
                ctraceBuffer.appendDescr(LIB_POWER, power);
                pTracer.trace(this, 9, ctraceBuffer);
                pTracer.pushTraceBuffer(ctraceBuffer);
            }
            // Pads a trailing zero so the last pair is complete. Example: "123" with scale 1
            // (12.3) has an odd digit count and expo 2, so the string becomes "1230" and yields 12
            // | 30. Without the pad the loop would stop after "12" and drop the 3.
            if (nbDigitPair == 0 || expoPair == 0) {
                if (pDecimalValue.scale() > 0) {
                    unScaledValue = unScaledValue + (object)'0';
                    ++nbDigit;
                }
            }
            if (pTraceThisResuOn && pTracer.traceLevelFilter(TDO_CLOB)) {
                ctraceBuffer = pTracer.popTraceBuffer();
                ctraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                ctraceBuffer.appendDescr("UnScaledValue", new string[] { unScaledValue });
                ctraceBuffer.appendDescr("NbDigit", nbDigit);
                ctraceBuffer.appendDescr("StreamLen", mantiseLength);
                ctraceBuffer.appendDescr("AddOneZero", (nbDigitPair == 0 || expoPair == 0) && pDecimalValue.scale() > 0);
                pTracer.trace(this, 9, ctraceBuffer);
                pTracer.pushTraceBuffer(ctraceBuffer);
            }
            byte[] mantise = new byte[mantiseLength];
            int mantisePos = 0;
            int beginIndex = 0;
            // With an odd exponent the first group takes one digit so that later pairs line up on
            // the decimal point, as in 1 | 23 | 45 for 123.45. Each group parses to a value 0 to
            // 99, so it fits in a byte.
            for (int endIndex = expoPair != 0 ? beginIndex + 2 : beginIndex + 1; endIndex <= nbDigit; endIndex += 2) {
                string cent = java.lang.String.instancehelper_substring(unScaledValue, beginIndex, endIndex);
                mantise[mantisePos] = (byte)java.lang.Integer.parseInt(cent);
                if (pTraceThisResuOn && pTracer.traceLevelFilter(TDO_CLOB)) {
                    com.lornetro.tracecli.CTraceBuffer aTraceBuffer = pTracer.popTraceBuffer();
                    aTraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                    aTraceBuffer.appendDescr(LIB_POS, beginIndex);
                    aTraceBuffer.appendDescr("PosEnd", endIndex);
                    aTraceBuffer.appendDescr("Cent", new string[] { cent });
                    aTraceBuffer.appendDescr("Cent", new string[] { com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(mantise, mantisePos, 1) });
                    pTracer.trace(this, 9, aTraceBuffer);
                    pTracer.pushTraceBuffer(aTraceBuffer);
                }
                beginIndex = endIndex;
                ++mantisePos;
            }
            // The size byte counts the exponent byte plus the mantissa, matching
            // getSerializedDcbLength.
            int dcbStreamSize = mantise.Length + 1;
            if (positiv != 0) {
                // Positive values get a bias of 64 plus a 128 flag: 12.3 has power 1 and is
                // written as 3, 193, 12, 30.
                power = 64 + power;
                power += 128;
            } else {
                // Negative values mirror the exponent as 63 - power and complement each byte to 99
                // - b, the last to 100 - b. So -12.3 becomes 3, 62, 87, 70, reusing the pairs 12 |
                // 30.
                power = 63 - power;
                int index = 0;
                for (; index < mantiseLength - 1; ++index)
                    mantise[index] = (byte)(99 - (int)mantise[index]);
                mantise[index] = (byte)(100 - (int)mantise[index]);
            }
            // One buffer is reused for three trace lines, with delete() emptying it between lines,
            // and is pushed back only once.
            if (pTraceThisResuOn && pTracer.traceLevelFilter(TDO_CLOB)) {
                com.lornetro.tracecli.CTraceBuffer aTraceBuffer = pTracer.popTraceBuffer();
                aTraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                aTraceBuffer.appendDescr("DcbStreamSize", new string[] { com.lornetro.util.CBytesFacilities.byte2Hexa((byte)dcbStreamSize) });
                aTraceBuffer.appendDescr(LIB_EXPO, new string[] { com.lornetro.util.CBytesFacilities.byte2Hexa((byte)expo) });
                aTraceBuffer.appendDescr("LenMantise", mantise.Length);
                pTracer.trace(this, 9, aTraceBuffer);
                aTraceBuffer.delete();
                aTraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                aTraceBuffer.appendDescr(LIB_MANTISE, new string[] { com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(mantise, 0, mantise.Length) });
                pTracer.trace(this, 9, aTraceBuffer);
                aTraceBuffer.delete();
                aTraceBuffer.appendMethodName(LIB_METHOD_SERIALIZE_DCB);
                aTraceBuffer.appendDescr(LIB_MANTISE, new string[] { com.lornetro.util.CBytesFacilities.byteBufferBin2Decimal(mantise, 0, mantise.Length) });
                pTracer.trace(this, 9, aTraceBuffer);
                pTracer.pushTraceBuffer(aTraceBuffer);
            }
            aOffset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, dcbStreamSize);
            aOffset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, power);
            return com.lornetro.util.CBytesFacilities.appendBytesInBuffer(aStream, aOffset, mantise);
        }

        /// <summary>
        /// Writes the marker byte 3, then pIntValue as three big-endian bytes, the day count set by
        /// setInternalValueDate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 63, 66, 139 })]
        private int serializeDate(byte[] aStream, int aOffset) => appendThreeBytesInBuffer(aStream, com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, 3), pIntValue);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 69, 66, 139, 131, 223, 5, 227, 61, 98, 109, 141, 140 })]
        private int serializeCLob(byte[] aStream, int aOffset) {
            // Marker byte 4, then the byte count, then the UTF-8 bytes of pValue.
            int offset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, 4);
            byte[] bytes = null;
            try {
                bytes = java.lang.String.instancehelper_getBytes(pValue, "UTF-8");
            } catch (System.Exception ex) {
                pValue = com.lornetro.util.CException.eMiniInString(ex);
                bytes = java.lang.String.instancehelper_getBytes(pValue);
            }
            offset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, offset, bytes.Length);
            return com.lornetro.util.CBytesFacilities.appendBytesInBuffer(aStream, offset, bytes);
        }

        /// <summary>
        /// Same marker and length layout as serializeCLob. A null blob writes length 0 and no
        /// bytes, so the stream stays consistent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 74, 162, 139, 144, 105, 144 })]
        private int serializeBLob(byte[] aStream, int aOffset) {
            aOffset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, 4);
            aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, getBlobLength());
            if (hasBlobValue())
                aOffset = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(aStream, aOffset, pBlobValue);
            return aOffset;
        }

        /// <summary>
        /// Writes the low 24 bits of aValue in big-endian order and drops higher bits; 0x012345
        /// gives 01, 23, 45. The unsigned shift keeps a negative value from shifting in sign bits.
        /// </summary>
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 21, 66, 103, 49, 167 })]
        [IKVM.Attributes.Throws("java.lang.IllegalArgumentException")]
        private static int appendThreeBytesInBuffer(byte[] aBuffer, int aPos, int aValue) {
            for (int index = 2; index >= 0; --index)
                aBuffer[aPos + 2 - index] = (byte)((uint)aValue >> 8 * index);
            return aPos + 3;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 155, 181, 162, 136, 135, 146, 109, 109, 109, 109, 163, 207 })]
        public virtual void setValue(int aTypeX3, CBlob aBlob) {
            // The type is set before razValue because razValue derives pMimeType from pTypeX3. For
            // a blob the CBlob's own MIME then replaces that default.
            pTypeX3 = aTypeX3;
            razValue();
            if (pTypeX3 == X3TYP_BLOB) {
                pIntValue = aBlob.size();
                pBlobValue = aBlob.getValue();
                pMimeType = aBlob.getMime();
                // For blobs pValue holds the MIME type, not content.
                pValue = pMimeType;
            } else
                traceNotValidTyp(aTypeX3, SETVALUE_BLOB);
        }

        /// <summary>
        /// A null string is never treated as a file reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(1364)]
        public static bool isBlobValueInFile(string aBlobValue) => aBlobValue != null && java.lang.String.instancehelper_startsWith(aBlobValue, BLOB_PREFIX_FILE);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 155, 251, 130, 111, 188, 119, 109, 109, 119, 111, 205, 136, 173, byte.MaxValue, 5, 78, 230, 51, 98, 147, 127, 2, 119, 144, 110, 204, 137, 109 })]
        private void setInternalValueBlobFile(string aBlobValue) {
            // The prefix is stripped only when something follows it; a null string or the bare
            // prefix passes through unchanged as the path and will make the read fail.
            var file = !(aBlobValue != null && java.lang.String.instancehelper_length(aBlobValue) > java.lang.String.instancehelper_length(BLOB_PREFIX_FILE)) ? aBlobValue : java.lang.String.instancehelper_substring(aBlobValue, java.lang.String.instancehelper_length(BLOB_PREFIX_FILE));
            com.lornetro.tracecli.CTraceBuffer aTraceBuffer;
            if (pTraceThisResuOn && pTracer.traceLevelFilter(1)) {
                aTraceBuffer = pTracer.popTraceBuffer();
                aTraceBuffer.appendMethodName(LIB_METHOD_SETBLOBFILE);
                aTraceBuffer.appendDescr(LIB_DATEADX, new string[] { file });
                pTracer.trace(this, 1, aTraceBuffer);
                pTracer.pushTraceBuffer(aTraceBuffer);
            }
            // -1 marks a file-backed blob that has no numeric counterpart.
            pIntValue = -1;
            try {
                pBlobValue = com.lornetro.util.CFileFacilities.getFileData(file);
                pMimeType = calcMimeType(pBlobValue);
            } catch (System.Exception ex) {
                pTracer.trace(this, LIB_METHOD_SETBLOBFILE, ex);
                var mesg = new java.lang.StringBuilder().append("Can't set Blob value with the file path [").append(file).append("]. ").append(com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)ex))).toString();
                pTracer.trace(this, 1, mesg);
                pBlobValue = java.lang.String.instancehelper_getBytes(mesg);
                pMimeType = MIME_TEXT_PLAIN;
                setDebugInfo(mesg);
            }

            // pValue mirrors the MIME type, in line with setValue for blobs.
            pValue = pMimeType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 155, 241, 130, 142, 114, byte.MaxValue, 0, 74, 227, 55, 98, 127, 2, 119, 109, 204, 136, 109 })]
        private void setInternalValueBlobText(string aBlobValue) {
            // Text that parses as an integer also sets pIntValue; any other text leaves -1.
            pIntValue = extractIntValueFronValue(aBlobValue);
            try {
                pBlobValue = java.lang.String.instancehelper_getBytes(aBlobValue, "UTF-8");
                // Guesses the MIME type from the text itself, falling back to MIME_TEXT_PLAIN.
                pMimeType = calcMimeType(aBlobValue);
            } catch (System.Exception ex) {
                aBlobValue = new java.lang.StringBuilder().append("Can't set Blob value with [").append(aBlobValue).append("]. ").append(com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)ex))).toString();
                pBlobValue = java.lang.String.instancehelper_getBytes(aBlobValue);
                pMimeType = MIME_TEXT_PLAIN;
                setDebugInfo(aBlobValue);
            }

            pValue = pMimeType;
        }

        /// <summary>
        /// Any parse failure, including null, returns -1, so the input "-1" cannot be told apart
        /// from a failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 157, 2, 98, 125, 130 })]
        private int extractIntValueFronValue(string aValue) {
            try {
                return java.lang.Integer.parseInt(aValue);
            } catch (System.Exception) {
                return -1;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(552)]
        private static string calcMimeType(string aValue) => calcMimeType(aValue, MIME_TEXT_PLAIN);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 155, 230, 98, 124, 104, 104, 105, 236, 69, 124, 109, 109, 119, 119, 115, 123, 124, 112, 109, 166, 111, 111, 142, 104, 144, 110, 110, 242, 72, 252, 109, 230, 34, 163, 104, 110, 106, 110, 117, 107, 176, 142, 113, 110, 110, 111, 116, 112, 123, 7, 167, 113, 174, 104, 104, 105, 168 })]
        private void setInternalValueDate(string aDateValue) {
            // Null, empty and DATE_ZERO all give the same zero state: day count 0, no Date, time
            // 0, with pValue normalized to DATE_ZERO.
            if (aDateValue == null || java.lang.String.instancehelper_length(aDateValue) == 0 || java.lang.String.instancehelper_equals(DATE_ZERO, (object)aDateValue)) {
                pIntValue = 0;
                pDateValue = null;
                pTimeValue = 0L;
                pValue = DATE_ZERO;
                if (pTraceThisResuOn && pTracer.isTraceDebugOn()) {
                    com.lornetro.tracecli.CTraceBuffer aTraceBuffer = pTracer.popTraceBuffer();
                    aTraceBuffer.appendMethodName(LIB_METHOD_SET_INTERNAL_VALUE_DATE);
                    aTraceBuffer.appendDescr("SET WITH DATE NULL", new string[] { aDateValue });
                    aTraceBuffer.appendDescr(LIB_DATEADX, new string[] { aDateValue });
                    aTraceBuffer.appendDescr(LIB_NB_DAYS, pIntValue);
                    aTraceBuffer.appendDescr(LIB_DATE, new string[] { NULL });
                    aTraceBuffer.appendDescr(LIB_VALUE, new string[] { pValue });
                    pTracer.trace(this, 9, aTraceBuffer);
                    pTracer.pushTraceBuffer(aTraceBuffer);
                }
            } else {
                try {
                    // Expects YYYYMMDD: four year digits, two month digits, then the day, which
                    // runs to the end of the string. Shorter strings or non-digits throw and reach
                    // the catch.
                    int year = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(aDateValue, 0, 4));
                    int month = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(aDateValue, 4, 6));
                    int day = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(aDateValue, 6));
                    var gregorianCalendar = new java.util.GregorianCalendar();
                    // Calendar months count from 0, hence month - 1. The calendar is lenient by
                    // default, so an out-of-range month or day rolls over instead of failing.
                    gregorianCalendar.set(year, month - 1, day, 0, 0, 0);
                    gregorianCalendar.set(java.util.Calendar.MILLISECOND, 0);
                    // pIntValue holds a day count, the three bytes later written by serializeDate,
                    // while pTimeValue keeps the epoch milliseconds of local midnight.
                    pIntValue = com.lornetro.util.CDateTimeFacilities.getNbDaysSinclanteTorRef(gregorianCalendar);
                    pDateValue = gregorianCalendar.getTime();
                    pTimeValue = pDateValue.getTime();
                    pValue = aDateValue;
                } catch (System.Exception ex) {
                    var stringBuilder = new java.lang.StringBuilder();
                    stringBuilder.append("Can't set ResuDate with the value [");
                    stringBuilder.append(aDateValue);
                    stringBuilder.append("]. This data does'nt match the rought format YYYYMMDD. ");
                    stringBuilder.append(com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)ex)));
                    stringBuilder.append(' ');
                    stringBuilder.append(java.lang.Throwable.instancehelper_getMessage(ex));
                    setDebugInfo(stringBuilder.toString());
                    if (pTracer.isTraceDebugOn()) {
                        com.lornetro.tracecli.CTraceBuffer aTraceBuffer = pTracer.popTraceBuffer();
                        aTraceBuffer.appendMethodName(LIB_METHOD_SET_INTERNAL_VALUE_DATE);
                        aTraceBuffer.append(getDebugInfo());
                        aTraceBuffer.appendDescr(LIB_NB_DAYS, pIntValue);
                        aTraceBuffer.appendDescr(LIB_DATE, new string[] { pDateValue == null ? "not available" : java.lang.String.valueOf(pDateValue.getTime()) });
                        pTracer.trace(this, 9, aTraceBuffer);
                        pTracer.pushTraceBuffer(aTraceBuffer);
                    }
                    pIntValue = 0;
                    pDateValue = null;
                    pTimeValue = 0L;
                    pValue = aDateValue;
                }
            }
        }

        /// <summary>
        /// Clears every value field and the debug info, then sets pMimeType from the current
        /// pTypeX3, so callers that change the type must assign it first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 156, 98, 162, 104, 104, 104, 104, 105, 104, 104, 242, 70, 105 })]
        private void razValue() {
            pBlobValue = null;
            pByteValue = 0;
            pIntValue = 0;
            pDateValue = null;
            pTimeValue = 0L;
            pDecimalValue = null;
            pValue = null;
            pMimeType = calcMimeType(pTypeX3);
            razDebugInfo();
        }
    }
}
