/*
 * Holds a table argument of strings for the comm protocol and moves it between a byte stream and a
 * string array. The layout is a short byte-count prefix, then a short element count, then each
 * string as handled by CNodeArgString's UTF-8 helpers, which both load and serialize use.
 * setArgValue fills the table from a java.util.ArrayList of strings. pValues is allocated only in
 * load or setArgValue, so the length and serialize methods need one of them to have run.
 */
using System;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;
namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgTblString: com.lornetro.x3.comm.protocol.CNodeArgTbl, com.lornetro.util.IDescriber, 
        com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgTblString(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Element strings; a slot stays null when setArgValue could not store its element.
        /// </summary>
        protected internal string[] pValues;
        /// <summary>
        /// Returns the offset past the table, or aOffset unchanged when the available bytes cannot
        /// hold the prefix or the whole table. The prefix counts everything after itself, the count
        /// field included, so with a two-byte STREAM_LENGTH a prefix of 10 consumes 12 bytes.
        /// </summary>
        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            if(aAvailable >= CNodeArgShort.STREAM_LENGTH)
            {
                try
                {
                    int totalLength = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset) + CNodeArgShort.STREAM_LENGTH;
                    if(aAvailable >= totalLength)
                    {
                        int count = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset + CNodeArgShort.STREAM_LENGTH);
                        this.setNbElement(count);
                        this.pValues = new string[count];
                        int position = aOffset + 2 * CNodeArgShort.STREAM_LENGTH;
                        int stringLength = 0;
                        for(int index = 0; index < count; ++index)
                        {
                            // Each string is a short length followed by that many bytes.
                            // loadStringUTF8 is given the position of the length field itself, and
                            // position then moves past both the length field and the bytes.
                            stringLength = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, position);
                            this.pValues[index] = com.lornetro.x3.comm.protocol.CNodeArgString.loadStringUTF8(aStream, position, stringLength);
                            position += stringLength + CNodeArgShort.STREAM_LENGTH;
                            // Adds 2 to the inherited pNbNullBytes for each string that loads
                            // empty; the counter is not reset here, so repeated loads add up.
                            this.pNbNullBytes += java.lang.String.instancehelper_length(this.pValues[index]) != 0 ? 0 : 2;
                        }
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
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_ARG_PROTOCOL, "can't load table of String argument. " + java.lang.Object.instancehelper_getClass((object)exception));
                }
            }
            return aOffset;
        }

        /// <summary>
        /// Sums the per-string sizes reported by CNodeArgString; the two short header fields are
        /// not included.
        /// </summary>
        internal override int getSerializedContentLength()
        {
            int len = 0;
            int length = this.pValues.Length;
            for(int index = 0; index < length; ++index)
                len += com.lornetro.x3.comm.protocol.CNodeArgString.getSerializedLengthUTF8(this.pTracer, this.pTraceThisArgOn, this.pValues[index]);
            return len;
        }

        internal override int serializeContent(byte[] aStream, int aOffset)
        {
            int length = this.pValues.Length;
            for(int index = 0; index < length; ++index)
                aOffset = com.lornetro.x3.comm.protocol.CNodeArgString.serializeStringUTF8(this.pTracer, this.pTraceThisArgOn, aStream, aOffset, this.pValues[index]);
            return aOffset;
        }

        /// <summary>
        /// Only a string is stored. Anything else throws a ClassCastException, which is traced
        /// under the setArgValue label and swallowed, so the slot stays null.
        /// </summary>
        private void setOneArgValue(int aIdx, object aValue)
        {
            try
            {
                if(aValue is string)
                    this.pValues[aIdx] = (string)aValue;
                else
                    throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(com.lornetro.x3.comm.protocol.CNodeArgTblString.MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this))));
            }
            catch(System.Exception ex)
            {
                var exception = ex;
                this.pTracer.trace(this, com.lornetro.x3.comm.protocol.CNodeArgTblString.LIB_METHOD_SETARGVALUE, exception);
            }
        }

        /// <summary>
        /// The protocol version is ignored; every version uses the same layout.
        /// </summary>
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            return this.load(aStream, aOffset, aAvailable);
        }

        /// <summary>
        /// Adds two STREAM_LENGTH fields, the prefix and the count, to the string bytes.
        /// </summary>
        internal override int getSerializedLength()
        {
            return 2 * CNodeArgShort.STREAM_LENGTH + this.getSerializedContentLength();
        }

        public override string getStringValue(int aIdx)
        {
            return this.pValues[aIdx];
        }

        /// <summary>
        /// The prefix adds LEN_OF_SHORT for the count field that follows it. This matches load,
        /// which treats the count as part of the prefixed bytes.
        /// </summary>
        internal override int serialize(byte[] aStream, int aOffset)
        {
            aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, this.getSerializedContentLength() + com.lornetro.util.CBytesFacilities.LEN_OF_SHORT);
            int length = this.pValues.Length;
            aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, length);
            aOffset = this.serializeContent(aStream, aOffset);
            return aOffset;
        }

        /// <summary>
        /// Rebuilds the table with one slot per list element. A value that is not an ArrayList is
        /// traced and rethrown. A non-string element is only traced inside setOneArgValue and stays
        /// null.
        /// </summary>
        internal override void setArgValue(object aValue)
        {
            try
            {
                if(!(aValue is java.util.ArrayList))
                    throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(com.lornetro.x3.comm.protocol.CNodeArgTblString.MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this))));
                ArrayList arrayList = (ArrayList)aValue;
                int count = arrayList.size();
                this.setNbElement(count);
                this.pValues = new string[count];
                for(int index = 0; index < count; ++index)
                    this.setOneArgValue(index, (object)arrayList.get(index));
            }
            catch(System.Exception ex)
            {
                var exception = ex;
                this.pTracer.trace(this, com.lornetro.x3.comm.protocol.CNodeArgTblString.LIB_METHOD_SETARGVALUE, exception);
                throw;
            }
        }
    }
}
