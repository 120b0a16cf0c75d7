/*
 * Wraps a CStructIst structure as a protocol node argument of fixed size STREAM_LENGTH. The
 * structure comes either from load, which builds it from STREAM_LENGTH bytes of the stream, or
 * from setArgValue, which accepts an existing CStructIst or builds one from a string. Text, XML
 * and description output all defer to the structure. Each of those paths checks hasIst first, so
 * an unset argument yields null or leaves the buffer untouched. The text form is built on first
 * request and cached in pStringValue.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgIst : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgIst(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Byte width of one structure on the wire, set in the static constructor from
        /// CStructIst.LEN_OF_IST.
        /// </summary>
        public static int STREAM_LENGTH;

        private CStructIst pAdxid;

        public virtual CStructIst getStructIst()
        {
            return pAdxid;
        }

        internal virtual bool hasIst()
        {
            return pAdxid != null;
        }

        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            return load(aStream, aOffset, aAvailable);
        }

        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            // The whole structure must be present; when fewer bytes remain, nothing is built and
            // aOffset is returned unchanged.
            if (aAvailable >= STREAM_LENGTH)
            {
                pAdxid = new CStructIst(pTracer, pTraceThisArgOn, aStream, aOffset,
                                        STREAM_LENGTH);
                setLoaded();
                if (isTraceDebugOn())
                {
                    traceLoad(null, aStream, aOffset, aAvailable, STREAM_LENGTH);
                }
                aOffset += STREAM_LENGTH;
            }
            return aOffset;
        }

        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            if (hasIst())
            {
                getStructIst().addDescrInSB(aSB);
            }
            return aSB;
        }

        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            if (hasIst())
            {
                getStructIst().addDescrInTB(aTB);
            }
            return aTB;
        }

        internal override int getSerializedLength()
        {
            return STREAM_LENGTH;
        }

        public override string getStringValue()
        {
            // Built once from the structure and reused afterwards; while no structure is set, null
            // is returned and nothing is cached.
            if (pStringValue == null && hasIst())
            {
                pStringValue = pAdxid.toStringDescr();
            }
            return pStringValue;
        }

        public override string getXmlValue()
        {
            string result;
            if (!hasIst())
            {
                result = null;
            }
            else
            {
                result = pAdxid.getXmlValue();
            }
            return result;
        }

        internal override int serialize(byte[] aStream, int aOffset)
        {
            // Unlike the description and value methods, this does not check hasIst, so the
            // structure has to be set before serializing.
            return pAdxid.serialize(aStream, aOffset);
        }

        internal override void setArgValue(object aValue)
        {
            try
            {
                if (aValue is string)
                {
                    // The string is handed to CStructIst's string constructor to parse, and any
                    // exception it throws reaches the catch below.
                    pAdxid = new CStructIst(pTracer, pTraceThisArgOn, (string)aValue);
                }
                else
                {
                    if (!(aValue is CStructIst))
                    {
                        string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this)));
                        throw new java.lang.ClassCastException(message);
                    }
                    // Stored by reference, so this argument shares the caller's structure.
                    pAdxid = (CStructIst)aValue;
                }
            }
            catch (global::System.Exception e)
            {
                global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
                // Failures, including the ClassCastException above, are traced under the
                // setArgValue label and then rethrown.
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
                throw;
            }
        }

        static CNodeArgIst()
        {
            STREAM_LENGTH = CStructIst.LEN_OF_IST;
        }
    }
}
