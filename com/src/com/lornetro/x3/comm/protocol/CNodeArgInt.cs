/*
 * Holds a protocol node argument that carries one int, with its decimal text kept in pStringValue.
 * setArgValue converts a string or a boxed Integer, Long or Double into the int. load reads the
 * int from a stream when at least STREAM_LENGTH bytes remain, and both it and setArgValue refresh
 * pStringValue. serialize writes the int through CBytesFacilities and returns the offset after it,
 * and getSerializedLength is always the fixed STREAM_LENGTH.
 */
using com.lornetro.util;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgInt : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgInt(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Fixed byte width of the value on the wire, set once in the static constructor from
        /// CBytesFacilities.LEN_OF_INT.
        /// </summary>
        public static int STREAM_LENGTH;

        private int pValue;

        public virtual int getIntValue()
        {
            return pValue;
        }

        internal override int getSerializedLength()
        {
            return STREAM_LENGTH;
        }

        public override string getStringValue()
        {
            return pStringValue;
        }

        internal override int serialize(byte[] aStream, int aOffset)
        {
            return CBytesFacilities.appendIntInBuffer(aStream, aOffset, pValue);
        }

        /// <summary>
        /// Sets only the int; unlike setArgValue and load, it leaves pStringValue holding its
        /// earlier text.
        /// </summary>
        public virtual void setValue(int aValue)
        {
            pValue = aValue;
        }

        internal override void setArgValue(object aValue)
        {
            try
            {
                if (aValue is string)
                {
                    // A string that is not a decimal int makes parseInt throw
                    // NumberFormatException, which the catch below traces and rethrows.
                    pValue = java.lang.Integer.parseInt((string)aValue);
                }
                else if (aValue is java.lang.Integer)
                {
                    pValue = ((java.lang.Integer)aValue).intValue();
                }
                else if (aValue is java.lang.Long)
                {
                    // Long.intValue keeps only the low 32 bits, so 4294967297L becomes 1.
                    pValue = ((java.lang.Long)aValue).intValue();
                }
                else if (aValue is java.lang.Double)
                {
                    // Double.intValue truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
                    pValue = ((java.lang.Double)aValue).intValue();
                }
                else
                {
                    string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this)));
                    throw new java.lang.ClassCastException(message);
                }
                pStringValue = java.lang.String.valueOf(pValue);
            }
            catch (global::System.Exception e)
            {
                global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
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
            // With fewer than STREAM_LENGTH bytes available, nothing is read and aOffset comes
            // back unchanged. Otherwise the offset advances by exactly STREAM_LENGTH, however
            // large aAvailable is.
            if (aAvailable >= STREAM_LENGTH)
            {
                pValue = CBytesFacilities.bytesToInt(aStream, aOffset);
                pStringValue = java.lang.String.valueOf(pValue);
                setLoaded();
                if (isTraceDebugOn())
                {
                    traceLoad(null, aStream, aOffset, aAvailable, STREAM_LENGTH);
                }
                aOffset += STREAM_LENGTH;
            }
            return aOffset;
        }

        static CNodeArgInt()
        {
            STREAM_LENGTH = CBytesFacilities.LEN_OF_INT;
        }
    }
}
