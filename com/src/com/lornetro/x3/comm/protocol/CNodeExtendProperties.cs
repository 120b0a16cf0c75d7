/*
 * Holds a node extension's list of properties and exposes it by index, by id, as newline-joined
 * text, as XML, as a description and as bytes. The list in pProperties is created lazily on the
 * first add or load. Every accessor goes through getSize and getOneProperty, which return -1 and
 * null while no list exists, so loops over the properties then do nothing. getSerializedLength
 * counts the same bytes that serialize writes: each property, then a zero byte and a zero int.
 * Reading hands the stream to the list's own load and marks this extension loaded once the list
 * reports it is; strings added from outside become properties through the overridable
 * addStringedProperty.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using ikvm.extensions;

namespace com.lornetro.x3.comm.protocol
{
    [Implements(new String[] {  "com.lornetro.util.IDescriber",  "com.lornetro.tracecli.ITraceDescriber" })]
    public class CNodeExtendProperties : com.lornetro.x3.comm.protocol.CNodeExtend, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		// Passes everything to the base; pProperties stays null here, so a new extension starts
		// with getSize -1 and no list.
		internal CNodeExtendProperties(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

        // Labels for method and field names; addStringedProperties writes the same texts as
        // literals into its trace.
        internal const String LIB_METHOD_AP = "addProperty";
        internal const System.String LIB_METHOD_ASP = "addStringedProperties";
        internal const System.String LIB_NB_PROPS = "NbProperties";
        internal const System.String LIB_NB_VALUES = "NbValues";
        internal const System.String LIB_PROP_ID = "PropertieId";
        internal const System.String LIB_PROP_IDX = "PropertieIdx";
        // The property list. Null means no properties yet, which hasValue and hasProperties
        // report; initProperties replaces it with a fresh empty list.
        private  com.lornetro.x3.comm.protocol.CStructProperties pProperties;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)351)]
        public virtual String getValue(int aIdx)
        {
            // Takes the string value of the property at aIdx; the index must be within getSize,
            // because getOneProperty returns null when no list exists.
            return getOneProperty(aIdx).getStrValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)248)]
        public virtual com.lornetro.x3.comm.protocol.CStructProperty getOneProperty(int aIdx)
        {
            // Returns null before any list exists; otherwise the index is passed straight to the
            // list's get.
            return !hasProperties() ? (com.lornetro.x3.comm.protocol.CStructProperty)null : (com.lornetro.x3.comm.protocol.CStructProperty)getProperties().get(aIdx);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 119, 130, 104, 174, 131, 101, 105, 111, 247, 
			71, 227, 59, 99, 99, 117, 124, 241, 61, 231, 
			69
		})]
        public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
        {
            // size is -1 when there is no list, so "nb" then shows -1 and the loop is skipped.
            int size = getSize();
            aTB.appendDescr("nb", size);
            int idx = 0;
            try
            {
                for (; idx < size; idx++)
                {
                    com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(idx);
                    aTB.appendDescr(java.lang.String.valueOf(idx), (com.lornetro.tracecli.ITraceDescriber)oneProperty);
                }
            }
            catch (Exception ex)
            {
                // A failure describing one property ends the loop: the failing index gets the
                // exception's class name and message instead, and later properties are left out.
                aTB.appendDescr(java.lang.String.valueOf(idx), new String[]
				{
					new java.lang.StringBuilder().append(CStringFacilities.getClasseName(ex.getClass())).append(" : ").append(ex.getMessage()).toString()
				});
            }
            return aTB;
        }

        [LineNumberTable((ushort)287)]
        public virtual com.lornetro.x3.comm.protocol.CStructProperties getProperties()
        {
            return pProperties;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 113, 130, 105, 167, 111
		})]
        public virtual void addProperty(com.lornetro.x3.comm.protocol.CStructProperty aProperty)
        {
            // Creates the list on first use, so callers never need to call initProperties
            // themselves.
            if (!hasProperties())
            {
                initProperties();
            }
            getProperties().addProperty(aProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 101, 66, 155
		})]
        public virtual void addStringedProperty(String aStringedProperty)
        {
            // Parses one stringed property into a CStructProperty; addStringedProperties goes
            // through here, and the subclass overrides it to build another property type.
            addProperty(new com.lornetro.x3.comm.protocol.CStructProperty(pTracer, pTraceThisExtendOn, aStringedProperty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/ArrayList<*>;)V")]
        [LineNumberTable(new byte[]
		{
			159, 108, 162, 108, 131, 105, 109, 109, 110, 112, 
			173, 101, 99, 133, 115, 167
		})]
        public virtual void addStringedProperties(java.util.ArrayList aStringedProperties)
        {
            // A null list counts as zero entries, so nothing is added, though the trace still
            // records 0.
            int count = ((aStringedProperties != null) ? aStringedProperties.size() : 0);
            if (isTraceBufferOn())
            {
                // Borrows a buffer from the tracer and pushes it back once the trace call is done.
                com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("addStringedProperties");
                cTraceBuffer.appendDescr("NbValues", count);
                pTracer.trace(this, 9, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Each entry is cast to string, so an element of another type throws here.
                    addStringedProperty((string)aStringedProperties.get(i));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)319)]
        public virtual int getSize()
        {
            // -1 rather than 0 marks that no list exists; every loop of the form i < size then
            // runs zero times.
            return !hasProperties() ? -1 : getProperties().size();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)358)]
        internal virtual bool hasProperties()
        {
            // Having properties means only that the list exists; an existing but empty list still
            // counts.
            return hasValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 48, 66, 125
		})]
        internal virtual void initProperties()
        {
            // Replaces any existing list and drops its properties; addProperty and load only call
            // it when hasProperties is false.
            pProperties = new com.lornetro.x3.comm.protocol.CStructProperties(pTracer, pTraceThisExtendOn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 87, 98, 99, 104, 99, 101, 110, 135
		})]
        internal override int getLength()
        {
            int length = 0;
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                // Sums each property's own length; getValue uses this total as its builder's
                // starting capacity.
                length += getOneProperty(i).getLength();
            }
            return length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 78, 162, 104, 99, 101, 137, 109, 163, 135
		})]
        public virtual com.lornetro.x3.comm.protocol.CStructProperty getOneProperty(String aId)
        {
            // Linear search by id that returns the first match in list order, or null when the id
            // is absent or no list exists.
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(i);
                if (oneProperty != null && oneProperty.hasId(aId))
                {
                    return oneProperty;
                }
            }
            return null;
        }

        [LineNumberTable((ushort)369)]
        internal override bool hasValue()
        {
            return pProperties != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)238)]
        public override int getLengthOfDescr()
        {
            // Estimated description size used as the builder capacity by toStringDescr. For
            // example, 3 properties of total length 30 give 30 + 3*6 + 64 = 112; with no list the
            // result is 0 + (-1)*6 + 64 = 58.
            return getLength() + getSize() * 6 + 64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 127, 98, 104, 205, 131, 101, 105, 142, 247, 
			72, 227, 58, 99, 131, 109, 124, 240, 60, 230, 
			70
		})]
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            // Mirrors addDescrInTB but writes into a plain StringBuilder, with the same -1 count
            // and the same stop-on-failure handling.
            int size = getSize();
            CStringFacilities.addInStringDescr(aSB, "nb", size);
            int idx = 0;
            try
            {
                for (; idx < size; idx++)
                {
                    com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(idx);
                    CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), (com.lornetro.util.IDescriber)oneProperty);
                }
            }
            catch (Exception ex)
            {
                CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), new java.lang.StringBuilder().append(CStringFacilities.getClasseName(ex.getClass())).append(" : ").append(ex.getMessage()).toString());
            }
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 110, 162, 156
		})]
        public virtual void addProperty(String aId, String aValue)
        {
            addProperty(new com.lornetro.x3.comm.protocol.CStructProperty(pTracer, pTraceThisExtendOn, aId, aValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 98, 66, 124, 103
		})]
        internal override java.lang.StringBuilder addXmlTagEndInSB(java.lang.StringBuilder aSB)
        {
            // Closes the element opened by addXmlTagStartInSB.
            aSB.append('<').append('/').append("extprops").append('>');
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 95, 130, 116, 104, 38, 134, 106
		})]
        internal override java.lang.StringBuilder addXmlTagStartInSB(java.lang.StringBuilder aSB)
        {
            aSB.append('<').append("extprops");
            // The nb attribute carries getSize, so a missing list shows as -1.
            CStringFacilities.addInStringAttributs(aSB, "nb", getSize());
            aSB.append('>');
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 91, 98, 104, 99, 101, 112, 135
		})]
        internal override java.lang.StringBuilder addXmlValueInSB(java.lang.StringBuilder aSB)
        {
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(i);
                // Each property appends its own XML view, and aSB is reassigned to whatever
                // builder each property returns.
                aSB = oneProperty.addXmlViewInSB(aSB);
            }
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 73, 162, 105
		})]
        public virtual String getOnePropertyValue(String aId)
        {
            com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(aId);
            // Null both when no property has the id and when no list exists.
            return oneProperty != null ? oneProperty.getStrValue() : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 68, 98, 99, 104, 99, 101, 112, 231, 70, 
			133
		})]
        internal override int getSerializedLength()
        {
            int length = 0;
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                length += getOneProperty(i).getSerializedLength();
            }
            // Adds the 5 terminator bytes that serialize writes after the properties: one zero
            // byte and one zero int. For example, two properties of 12 and 8 bytes give 25.
            length += 5;
            return length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 60, 98, 109, 136, 131, 101, 105, 101, 138, 
			110, 167
		})]
        internal override System.String getValue()
        {
            // Puts '\n' between values with none trailing: values a and b give "a\nb", and no list
            // gives an empty string.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(getLength());
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                com.lornetro.x3.comm.protocol.CStructProperty oneProperty = getOneProperty(i);
                if (i > 0)
                {
                    stringBuilder.append('\n');
                }
                stringBuilder.append(oneProperty.getStrValue());
            }
            return stringBuilder.toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 46, 130, 105, 135, 101, 171, 133, 110, 111, 
			166, 145, 110, 167
		})]
        [Throws(new String[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            // The list is created first so that getProperties below is never null.
            if (!hasProperties())
            {
                initProperties();
            }
            // With at least 5 bytes, the int after the first byte is read as a length, and the
            // parent, if it is an extended segment, is told the extension's size. A stored length
            // of 20 gives extendSize 25 and setSizeExtends(26).
            if (aAvailable >= 5)
            {
                int length = CBytesFacilities.bytesToInt(aStream, aOffset + 1);
                int extendSize = length + 5;
                if (getParentSegmentArgs() is com.lornetro.x3.comm.protocol.CSegmentNodeExtended)
                {
                    ((com.lornetro.x3.comm.protocol.CSegmentNodeExtended)getParentSegmentArgs()).setSizeExtends(extendSize + 1);
                }
            }
            // The list parses the properties itself and returns the offset after what it consumed.
            // This extension is flagged loaded only when the list says it finished, so a partial
            // read leaves it unloaded.
            aOffset = getProperties().load(aStream, aOffset, aAvailable);
            if (getProperties().isLoaded())
            {
                setLoaded();
            }
            return aOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 38, 98, 104, 99, 101, 113, 199, 107, 139
		})]
        internal override int serialize(byte[] aStream, int aOffset)
        {
            int size = getSize();
            for (int i = 0; i < size; i++)
            {
                aOffset = getOneProperty(i).serialize(aStream, aOffset);
            }
            // Terminator of a zero byte and a zero int, counted as the 5 in getSerializedLength.
            aOffset = CBytesFacilities.appendBytetInBuffer(aStream, aOffset, 0);
            aOffset = CBytesFacilities.appendIntInBuffer(aStream, aOffset, 0);
            return aOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 32, 98, 105, 103, 108, 11, 241, 69, 223,
			0, 3, 98, 147
		})]
        internal override void setExtendValue(Object aValue, int protocolVersion)
        {
            try
            {
                // Only an ArrayList is accepted. A null value fails this check and then throws on
                // getClass, and both exceptions are caught below.
                if (!(aValue is java.util.ArrayList))
                {
                    throw new java.lang.ClassCastException(CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, new Object[]
					{
						aValue.getClass().getName(),
						CStringFacilities.getClasseName(this.getClass())
					}));
                }
                addStringedProperties((java.util.ArrayList)aValue);
            }
            catch (Exception exception)
            {
                // Errors are traced instead of thrown, so callers see no failure and any
                // properties already added stay in the list.
                pTracer.trace(this, LIB_METHOD_SETEXTVALUE, exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)461)]
        public override String toStringDescr()
        {
            // Sizes the builder with getLengthOfDescr before filling it through addDescrInSB.
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
