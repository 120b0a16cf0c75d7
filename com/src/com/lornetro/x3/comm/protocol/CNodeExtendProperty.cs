/*
 * Keeps one property in the inherited pValue, filled by setProperty, by setExtendValue with a
 * string, or by load from a byte stream; serialize writes it back through the property's own
 * serialize. Length, serialized length and description all read the same pValue, and the two
 * length methods return -1 when hasValue reports no value. load reads a 5-byte header whose int
 * gives the payload length, reports header plus payload to a CSegmentNodeExtended parent, and
 * advances the offset only when the whole item is present.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util;
using ikvm.extensions;

namespace com.lornetro.x3.comm.protocol
{
    /// <summary>
    /// Extension node holding a single property, stored in pValue.
    /// </summary>
    [Implements(new String[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public class CNodeExtendProperty : com.lornetro.x3.comm.protocol.CNodeExtend
    {
		internal CNodeExtendProperty(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

        private const int STREAM_LENGTH_MINI = 5;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 108, 98, 105, 163
		})]
        internal override String getValue()
        {
            if (!hasValue())
            {
                return null;
            }
            // Returns the property's serialized string, not only its value.
            return ((com.lornetro.x3.comm.protocol.CStructProperty)pValue).getSerializedString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 121, 162, 105, 163
		})]
        internal override int getLength()
        {
            // The -1 sentinel feeds getLengthOfDescr, which then yields 32 - 3 = 29.
            if (!hasValue())
            {
                return -1;
            }
            return ((com.lornetro.x3.comm.protocol.CStructProperty)pValue).getLength();
        }

        // Returns null when nothing has been set or loaded; setProperty and load only ever store a
        // CStructProperty here, so the cast holds for values set through them.
        [LineNumberTable((ushort)109)]
        internal virtual com.lornetro.x3.comm.protocol.CStructProperty getProperty()
        {
            return (com.lornetro.x3.comm.protocol.CStructProperty)pValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 81, 162, 153
		})]
        public virtual void setProperty(String aStringedProperty)
        {
            // Replaces any property already held; the string is parsed by CStructProperty as a
            // stringed property, not stored as a bare value.
            pValue = new com.lornetro.x3.comm.protocol.CStructProperty(pTracer, pTraceThisExtendOn, aStringedProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)102)]
        public override int getLengthOfDescr()
        {
            // With no value, getLength is -1, so the estimate is 29.
            return 32 + getLength() * 3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 128, 98, 105, 104, 38, 134
		})]
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            // The base description comes first, then "val"; the value may be null when no property
            // is held.
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, "val", getValue());
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 124, 98, 105, 124
		})]
        public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
        {
            base.addDescrInTB(aTB);
            // Mirrors addDescrInSB for the trace buffer, with the value wrapped in a one-element
            // array.
            aTB.appendDescr("val", new System.String[]
			{
				getValue()
			});
            return aTB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 112, 98, 105, 163
		})]
        internal override int getSerializedLength()
        {
            if (!hasValue())
            {
                // Same -1 sentinel as getLength, so callers can tell "no property" apart from a
                // zero length.
                return -1;
            }
            return ((com.lornetro.x3.comm.protocol.CStructProperty)pValue).getSerializedLength();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 104, 98, 232, 69, 171, 101, 110, 109, 230,
			70, 104, 105, 236, 69, 99, 140, 165, 255, 6,
			70, 227, 61, 99, 114, 177, 185, 135, 230, 69
		})]
        [Throws(new String[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            // 5-byte header: one byte, then an int giving the payload length. The segment is told
            // header plus payload even when the payload has not fully arrived.
            if (aAvailable >= 5)
            {
                // The int starts one byte after aOffset; the first header byte is not read by this
                // method.
                int length = CBytesFacilities.bytesToInt(aStream, aOffset + 1);
                // E.g. a payload length of 12 gives totalLength 17, the size reported to the
                // parent and the amount the offset later advances.
                int totalLength = length + 5;
                if (getParentSegmentArgs() is com.lornetro.x3.comm.protocol.CSegmentNodeExtended)
                {
                    ((com.lornetro.x3.comm.protocol.CSegmentNodeExtended)getParentSegmentArgs()).setSizeExtends(totalLength);
                }
                // Rejects a negative length and a payload longer than the bytes available; the
                // offset is then returned unchanged.
                if (length >= 0 && length <= aAvailable - 5)
                {
                    if (isTraceCallsOn())
                    {
                        traceLoad(null, aStream, aOffset, aAvailable, totalLength);
                    }
                    // The payload starts at aOffset + 5, so aOffset + 4 + valueLength is its last
                    // byte; e.g. length 3 checks aOffset + 7 after bytes at +5, +6 and +7.
                    int valueLength = length;
                    // When the last payload byte is a line feed (10), it is dropped from the
                    // value. The offset still advances by the full totalLength.
                    if (valueLength > 0 && aStream[aOffset + 4 + valueLength] == 10)
                    {
                        valueLength--;
                    }
                    String arg;
                    try
                    {
                        // Decodes only valueLength bytes, so a trailing line feed dropped above
                        // never reaches the value.
                        arg = java.lang.String.newhelper(aStream, aOffset + 5, valueLength, "UTF-8");
                    }
                    catch (java.io.UnsupportedEncodingException ex)
                    {
                        // A decoding failure does not abort the load; the exception text becomes
                        // the property's content and the node is still marked loaded.
                        arg = new java.lang.StringBuilder().append("Exception=").append(CException.eMiniInString(ex)).toString();
                    }
                    // Overwrites any property set earlier, so a second successful load replaces
                    // the first.
                    pValue = new com.lornetro.x3.comm.protocol.CStructProperty(pTracer, pTraceThisExtendOn, arg);
                    setLoaded();
                    // Advancing by totalLength, not valueLength, keeps the dropped line feed
                    // consumed from the stream.
                    aOffset += totalLength;
                }
            }
            return aOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 89, 130, 144
		})]
        internal override int serialize(byte[] aStream, int aOffset)
        {
            // Throws when no property has been set or loaded, because getProperty then returns
            // null.
            aOffset = getProperty().serialize(aStream, aOffset);
            return aOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 85, 130, 105, 103, 108, 11, 241, 69, 223,
			0, 3, 98, 147
		})]
        internal override void setExtendValue(Object aValue, int protocolVersion)
        {
            try
            {
                // Only a string is accepted. Any other value, or null, is traced and ignored, and
                // the current property is kept.
                if (!(aValue is string))
                {
                    throw new java.lang.ClassCastException(CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, new Object[]
					{
						aValue.getClass().getName(),
						CStringFacilities.getClasseName(this.getClass())
					}));
                }
                // setProperty is reached only for strings; the type check above throws first
                // otherwise.
                setProperty((string)aValue);
            }
            catch (Exception exception)
            {
                // The exception ends here, so callers get no sign that the value was refused.
                pTracer.trace(this, LIB_METHOD_SETEXTVALUE, exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)259)]
        public override String toStringDescr()
        {
            // getLengthOfDescr is only the initial capacity; the builder grows if the description
            // is longer.
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
