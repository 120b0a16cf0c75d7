/*
 * Holds a protocol node argument whose value is a raw byte array, with a hexadecimal text form
 * kept in pStringValue. A value arrives in one of two ways. setArgValue turns a byte array, a
 * string or a boxed integer type into bytes, and load copies every available byte out of an
 * incoming stream. serialize writes the bytes back at a given offset and returns the offset just
 * past them, which matches getSerializedLength. Both setArgValue and load refresh pStringValue, so
 * getStringValue reflects the latest value.
 */
using com.lornetro.util;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgBytes : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgBytes(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Null until setArgValue or load assigns it; getSerializedLength and serialize read its
        /// Length, so one of those must have run first.
        /// </summary>
        private byte[] pValue;

        public virtual byte[] getBytesValue()
        {
            return pValue;
        }

        internal override int getSerializedLength()
        {
            return pValue.Length;
        }

        public override string getStringValue()
        {
            return pStringValue;
        }

        public virtual string getUtf8StringValue()
        {
            string value;
            try
            {
                // Decodes the stored bytes as UTF-8 on each call; the result is not cached.
                value = java.lang.String.newhelper(pValue, "UTF-8");
            }
            catch (global::System.Exception e)
            {
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
                // A caught exception that maps to no java.lang.Exception is rethrown as is;
                // otherwise the call returns the text from CException.eMiniInString instead of
                // throwing, so callers get a string either way.
                if (ex == null)
                {
                    throw;
                }
                return CException.eMiniInString(ex);
            }
            return value;
        }

        internal override int serialize(byte[] aStream, int aOffset)
        {
            ByteCodeHelper.arraycopy(pValue, 0, aStream, aOffset, pValue.Length);
            // Returns the next free offset: 5 bytes written at offset 10 give 15.
            return aOffset + pValue.Length;
        }

        internal override void setArgValue(object aValue)
        {
            try
            {
                if (aValue is byte[])
                {
                    // The reference is stored without copying, so later changes to the caller's
                    // array show through here.
                    pValue = (byte[])aValue;
                }
                else if (aValue is string)
                {
                    pValue = java.lang.String.instancehelper_getBytes((string)aValue, "UTF-8");
                }
                else if (aValue is java.lang.Byte)
                {
                    // Boxed numbers go through the CBytesFacilities converters, which decide the
                    // width and byte order of the result.
                    pValue = CBytesFacilities.byteToBytes(((java.lang.Byte)aValue).byteValue());
                }
                else if (aValue is java.lang.Short)
                {
                    pValue = CBytesFacilities.shortToBytes(((java.lang.Short)aValue).shortValue());
                }
                else if (aValue is java.lang.Integer)
                {
                    pValue = CBytesFacilities.intToBytes(((java.lang.Integer)aValue).intValue());
                }
                else if (aValue is java.lang.Long)
                {
                    pValue = CBytesFacilities.longToBytes(((java.lang.Long)aValue).longValue());
                }
                else
                {
                    string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this)));
                    throw new java.lang.ClassCastException(message);
                }
                // Reached only after a conversion succeeds, so the hex text always matches pValue.
                pStringValue = CBytesFacilities.byteBufferBin2Hexa(pValue);
            }
            catch (global::System.Exception e)
            {
                global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
                // Any failure, including the ClassCastException above, is traced with the method
                // label and then rethrown unchanged.
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
                throw;
            }
        }

        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            return load(aStream, aOffset, aAvailable);
        }

        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            // Consumes every remaining byte. With aOffset 10 and aAvailable 4, bytes 10 to 13 are
            // copied and 14 is returned. Zero loads an empty array, and a negative aAvailable
            // loads nothing and returns aOffset unchanged.
            if (aAvailable >= 0)
            {
                pValue = new byte[aAvailable];
                ByteCodeHelper.arraycopy(aStream, aOffset, pValue, 0, aAvailable);
                pStringValue = CBytesFacilities.byteBufferBin2Hexa(pValue);
                setLoaded();
                if (isTraceDebugOn())
                {
                    traceLoad(null, aStream, aOffset, aAvailable, aAvailable);
                }
                aOffset += aAvailable;
            }
            return aOffset;
        }
    }
}
