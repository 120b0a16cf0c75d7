/*
 * Holds a table argument of short integers for the comm protocol and moves it between a byte
 * stream and an int array. load reads a short byte-count prefix followed by that many bytes of
 * short values. serialize writes the same layout through getSerializedContentLength and
 * serializeContent, so the two stay symmetric. setArgValue fills the table from a
 * java.util.ArrayList and converts each element through setOneArgValue. Methods that read pValues
 * need load or setArgValue to have run first, because the array is allocated only there.
 */
using System;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;
namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgTblShort: com.lornetro.x3.comm.protocol.CNodeArgTbl, com.lornetro.util.IDescriber, 
        com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgTblShort(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Element values, widened to int; load and setArgValue allocate and size this array and
        /// keep the inherited element count in step with it via setNbElement.
        /// </summary>
        protected internal int[] pValues;
        /// <summary>
        /// Returns the offset just past the table. It returns aOffset unchanged when fewer bytes
        /// are available than the prefix or the whole table needs, so a caller can tell that
        /// nothing was consumed. With a two-byte STREAM_LENGTH and a prefix of 6, the table takes 8
        /// bytes and holds 3 values.
        /// </summary>
        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            if(aAvailable >= CNodeArgShort.STREAM_LENGTH)
            {
                try
                {
                    int contentLength = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset);
                    int totalLength = CNodeArgShort.STREAM_LENGTH + contentLength;
                    if(aAvailable >= totalLength)
                    {
                        // Integer division: an odd leftover byte in the content is still skipped
                        // through totalLength but yields no value.
                        int count = contentLength / CNodeArgShort.STREAM_LENGTH;
                        this.setNbElement(count);
                        this.pValues = new int[count];
                        int position = aOffset + CNodeArgShort.STREAM_LENGTH;
                        for(int index = 0; index < count; ++index)
                            this.pValues[index] = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, position + index * CNodeArgShort.STREAM_LENGTH);
                        this.setLoaded();
                        if(this.isTraceDebugOn())
                            this.traceLoad(null, aStream, aOffset, aAvailable, totalLength);
                        aOffset += totalLength;
                    }
                }
                catch(System.Exception ex)
                {
                    // Any failure while reading, such as an index past the end of aStream, is
                    // rethrown as a CCommException with ERR_ARG_PROTOCOL; the message names only
                    // the exception's class.
                    var exception = ex;
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "can't load table of shorts argument. " + java.lang.Object.instancehelper_getClass((object)exception));

                }
            }
            return aOffset;
        }

        /// <summary>
        /// Byte count of the values alone, without the prefix; this throws if pValues was never
        /// allocated.
        /// </summary>
        internal override int getSerializedContentLength()
        {
            return this.pValues.Length * CNodeArgShort.STREAM_LENGTH;
        }

        /// <summary>
        /// Writes each value as a short with no prefix; serialize writes the prefix before calling
        /// this.
        /// </summary>
        internal override int serializeContent(byte[] aStream, int aOffset)
        {
            int length = this.pValues.Length;
            for(int index = 0; index < length; ++index)
                aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, this.pValues[index]);
            return aOffset;
        }

        /// <summary>
        /// Narrows the value to short range. A string is parsed with Short.parseShort, and Byte,
        /// Short, Integer, Long and Double go through shortValue. For integer types that keeps the
        /// low 16 bits, so an Integer of 70000 is stored as 4464.
        /// </summary>
        internal virtual void setOneArgValue(int aIdx, object aValue)
        {
            try
            {
                if(aValue is string)
                {
                    this.pValues[aIdx] = java.lang.Short.parseShort((string)aValue);
                }
                else
                {
                    if(aValue is java.lang.Byte)
                    {
                        this.pValues[aIdx] = ((java.lang.Byte)aValue).shortValue();
                    }
                    else
                    {
                        if(aValue is java.lang.Short)
                        {
                            this.pValues[aIdx] = ((java.lang.Short)aValue).shortValue();
                        }
                        else
                        {
                            if(aValue is java.lang.Integer)
                            {
                                this.pValues[aIdx] = ((java.lang.Integer)aValue).shortValue();
                            }
                            else
                            {
                                if(aValue is java.lang.Long)
                                {
                                    this.pValues[aIdx] = ((java.lang.Long)aValue).shortValue();
                                }
                                else
                                {
                                    if(aValue is java.lang.Double)
                                        this.pValues[aIdx] = ((java.lang.Double)aValue).shortValue();
                                    else
                                        throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(com.lornetro.x3.comm.protocol.CNodeArgTblShort.MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this))));
                                }
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                // Any failure is only traced and not rethrown, including an unsupported type, an
                // unparsable string or an out-of-range index. The element then keeps its previous
                // value, which is 0 right after setArgValue allocates the array.
                var exception = ex;
                pTracer.trace(this, CNodeArgTblShort.LIB_METHOD_SETONEARGVALUE, exception);
            }
        }

        /// <summary>
        /// The protocol version does not change the layout; the call goes straight to the
        /// three-argument load.
        /// </summary>
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            return load(aStream, aOffset, aAvailable);
        }

        public virtual int getIntValue(int aIdx)
        {
            return this.pValues[aIdx];
        }

        /// <summary>
        /// Prefix plus content, the same number of bytes serialize writes.
        /// </summary>
        internal override int getSerializedLength()
        {
            return CNodeArgShort.STREAM_LENGTH + this.getSerializedContentLength();
        }

        public override string getStringValue(int aIdx)
        {
            return java.lang.String.valueOf(this.pValues[aIdx]);
        }

        /// <summary>
        /// Writes the content byte count as the prefix, which is how load reads the prefix.
        /// </summary>
        internal override int serialize(byte[] aStream, int aOffset)
        {
            int length = this.getSerializedContentLength();
            aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, length);
            aOffset = this.serializeContent(aStream, aOffset);
            return aOffset;
        }

        /// <summary>
        /// Replaces the whole table with one entry per list element. A value that is not an
        /// ArrayList is traced and rethrown. A bad element is only traced inside setOneArgValue and
        /// is left as 0, so the call still succeeds.
        /// </summary>
        internal override void setArgValue(object aValue)
        {
            try
            {
                if(!(aValue is java.util.ArrayList))
                    throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(com.lornetro.x3.comm.protocol.CNodeArgTblShort.MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this))));
                ArrayList arrayList = (ArrayList)aValue;
                int count = arrayList.size();
                this.setNbElement(count);
                this.pValues = new int[count];
                for(int index = 0; index < count; ++index)
                    this.setOneArgValue(index, (object)arrayList.get(index));
            }
            catch(System.Exception ex)
            {
                var exception = ex;
                this.pTracer.trace(this, com.lornetro.x3.comm.protocol.CNodeArgTblShort.LIB_METHOD_SETARGVALUE, exception);
                throw;
            }
        }
    }
}
