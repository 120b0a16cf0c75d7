/*
 * Variant of the properties extension that stores CStructProperty2 entries and reads them one per
 * load call. In the stream, each property is a one-byte length followed by that many UTF-8 bytes.
 * Strings added singly or from a list also become CStructProperty2 entries. A zero length byte
 * ends the list: load then consumes five bytes and marks the extension loaded, matching the zero
 * byte and zero int that the base serialize writes.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util;

namespace com.lornetro.x3.comm.protocol
{
    [Implements(new String[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public class CNodeExtendProperties2 : com.lornetro.x3.comm.protocol.CNodeExtendProperties
    {
		internal CNodeExtendProperties2(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

        // Fewest bytes load needs to read the length prefix; load checks the same value as a
        // literal 1.
        private const int STREAM_LENGTH_MINI = 1;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 127, 98, 123
		})]
        public override void addStringedProperty(String aStringedProperty)
        {
            addProperty((com.lornetro.x3.comm.protocol.CStructProperty)new com.lornetro.x3.comm.protocol.CStructProperty2(pTracer, pTraceThisExtendOn, aStringedProperty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/ArrayList<*>;)V")]
        [LineNumberTable(new byte[]
		{
			159, 131, 162, 104, 99, 133, 127, 5, 135
		})]
        public override void addStringedProperties(java.util.ArrayList aStringedProperties)
        {
            // Unlike the base, the list must not be null and nothing is traced; each entry is cast
            // to string.
            int count = aStringedProperties.size();
            for (int i = 0; i < count; i++)
            {
                addProperty(new com.lornetro.x3.comm.protocol.CStructProperty2(pTracer, pTraceThisExtendOn, (string)aStringedProperties.get(i)));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 125, 162, 200, 138, 131, 100, 135, 229, 71,
			136, 137, 236, 70, 232, 70, 99, 133, 255, 9, 
			71, 227, 61, 131, 127, 8, 227, 71, 167, 198
		})]
        [Throws(new String[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            // With fewer than one byte, or fewer than the whole entry, nothing is consumed and
            // aOffset is returned unchanged.
            if (aAvailable >= 1)
            {
                int length = CBytesFacilities.unsignedByteToInt(aStream[aOffset]);
                int totalLength = 1;
                // A length byte of 7 gives totalLength 8, while a zero byte gives 5, the
                // terminator.
                if (length == 0)
                {
                    totalLength += 4;
                }
                else
                {
                    totalLength += length;
                }
                if (aAvailable >= totalLength)
                {
                    if (isTraceCallsOn())
                    {
                        traceLoad(null, aStream, aOffset, aAvailable, totalLength);
                    }
                    if (length > 0)
                    {
                        try
                        {
                            int valueOffset = aOffset + 1;
                            // The text starts right after the length byte; addStringedProperty
                            // creates the list on first use.
                            this.addStringedProperty(java.lang.String.newhelper(aStream, valueOffset, length, "UTF-8"));
                        }
                        catch (java.io.UnsupportedEncodingException ex)
                        {
                            // An encoding failure still adds one property, holding the exception
                            // text, so the entry count is unaffected.
                            this.addStringedProperty(new java.lang.StringBuilder().append("Exception=").append(CException.eMiniInString(ex)).toString());
                        }
                    }
                    else
                    {
                        // A bare terminator creates no list, so an extension with no entries keeps
                        // getSize -1 even once loaded.
                        setLoaded();
                    }
                    aOffset += totalLength;
                }
            }
            return aOffset;
        }
    }
}
