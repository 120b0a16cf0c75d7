/*
 * Holds a text value that travels as UTF-8, with a 4-byte content length ahead of the text bytes
 * when it is read. load decodes that layout from a byte buffer and clears the cached bytes.
 * setExtendValue takes a new string and also clears the cache. getSerializedLength fills the cache
 * with the UTF-8 bytes, and serialize then copies them out, so serialize depends on that call
 * having come first.
 */
namespace com.lornetro.x3.comm.protocol {
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using System;
    using com.lornetro.tracecli;
    using com.lornetro.util;
    using com.lornetro.x3.comm.util;
    using java.io;
    
    
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
            "com.lornetro.util.IDescriber",
            "com.lornetro.tracecli.ITraceDescriber"})]
    public class CNodeExtendTextUtf8 : com.lornetro.x3.comm.protocol.CNodeExtend, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber {
		internal CNodeExtendTextUtf8(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

        
        // Size of the length field that load reads before the text bytes.
        public const int STREAM_LENGTH_MINI = 4;
        
        // Cached UTF-8 bytes of pValue; null means they must be rebuilt from the current value.
        private byte[] pStream;
        
        [LineNumberTable(new byte[] {
                159, 129, 130, 105, 163})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getLength() {
            if (!this.hasValue()) {
                return -1;
            }
            // Counts UTF-16 chars, not encoded bytes, so "é" gives 1 here but 2 bytes in the
            // serialized form.
            return ((string)this.pValue).Length;
        }
        
        [LineNumberTable(new byte[] {
                159, 125, 66, 201, 255, 15, 69, 227, 61, 130, 
                178})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getSerializedLength() {
            // The encoded bytes are cached on first call. setExtendValue and load clear
            // pStream, so a value set afterwards is re-encoded.
            if (this.pStream == null) {
                try {
                    this.pStream = java.lang.String.instancehelper_getBytes((string)this.pValue, "UTF-8");
                }
                catch (java.io.UnsupportedEncodingException e) {
                    // Falls back to the exception text in the platform default charset, so the
                    // length stays consistent with what serialize will copy.
                    this.pStream = java.lang.String.instancehelper_getBytes(com.lornetro.util.CException.eMiniInString(e));
                }
            }
            // Adds the 4-byte length field to the text bytes; for "abc" this gives 4 + 3 = 7.
            return 4 + this.pStream.Length;
        }
        
        [LineNumberTable(89)]
        internal override string getValue() {
            return (string)this.pValue;
        }
        
        [LineNumberTable(new byte[] {
                159, 119, 162, 168, 137, 229, 70, 200, 101, 152, 
                254, 70, 227, 61, 130, 173, 137, 172, 135, 166})]
        [ThrowsAttribute(new string[] {
                "com.lornetro.x3.comm.util.CCommException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion) {
            if (aAvailable >= 4) {
                int contentLength = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset);
                // Bounding the length by int.MaxValue - 4 keeps the sum on the next line from
                // overflowing.
                if (contentLength < 0 || contentLength > int.MaxValue - 4) {
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "can't load text extend. invalid content length: " + contentLength);
                }
                int extendLength = contentLength + 4;
                // With contentLength 5, at least 9 bytes must be available; otherwise nothing is
                // read and the offset returns unchanged.
                if (aAvailable >= extendLength) {
                    try {
                        if (contentLength > 0) {
                            // Decodes the bytes just after the length field, from aOffset + 4 up
                            // to aOffset + 4 + contentLength.
                            this.pValue = java.lang.String.newhelper(aStream, aOffset + 4, contentLength, "UTF-8");
                        }
                        else {
                            this.pValue = "";
                        }
                    }
                    catch (java.io.UnsupportedEncodingException e) {
                        this.pValue = com.lornetro.util.CException.eMiniInString(e);
                    }
                    // Drops any bytes cached for an earlier value, so the next getSerializedLength
                    // encodes the loaded text.
                    this.pStream = null;
                    if (this.isTraceCallsOn()) {
                        this.traceLoad(null, aStream, aOffset, aAvailable, extendLength);
                    }
                    this.setLoaded();
                    // Moves past both the length field and the text, so the caller resumes at the
                    // next item.
                    aOffset = aOffset + extendLength;
                }
            }
            // An unchanged offset tells the caller that the buffer held too few bytes for this
            // item.
            return aOffset;
        }
        
        [LineNumberTable(new byte[] {
                159, 107, 98, 137, 144})]
        internal override int serialize(byte[] aStream, int aOffset) {
            // pStream is filled only by getSerializedLength, which must run after the last load or
            // setExtendValue.
            int streamLength = this.pStream.Length;
            Array.Copy(this.pStream, 0, aStream, aOffset, streamLength);
            return aOffset + streamLength;
        }
        
        [LineNumberTable(new byte[] {
                159, 103, 66, 105, 191, 13, 250, 70, 227, 61, 
                130, 147})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void setExtendValue(object aValue, int protocolVersion) {
            try {
                if (!(aValue is string)) {
                    // The message names the rejected value's class and this class, using the
                    // MESS_CLASS_NOT_VALID pattern.
                    string message = com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
                    throw new java.lang.ClassCastException(message);
                }
                this.pValue = ((string)aValue);
                this.pStream = null;
            }
            catch (Exception e) {
                Exception error = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                // Any failure is reported to the tracer instead of being thrown, leaving pValue
                // and pStream as they were.
                this.pTracer.trace(this, LIB_METHOD_SETEXTVALUE, error);
            }
        }
    }
}
