/*
 * Wraps a CStructParam structure as a protocol node argument whose size on the wire varies. load
 * first asks CStructParam.getStreamSize how many bytes the parameter occupies under the given
 * protocol version. It then builds the structure from exactly that span and copies the structure's
 * null-byte count into pNbNullBytes. The description, XML and text methods all test hasResu and
 * fall back to nothing or null when no structure is set. setArgValue also accepts an existing
 * CStructParam directly, while the obsolete serialize writes no bytes.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgParam : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgParam(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Set by load or setArgValue and null until then, which hasResu reports.
        /// </summary>
        private CStructParam pParam;

        internal virtual bool hasResu()
        {
            return pParam != null;
        }

        /// <summary>
        /// The size probe and the structure both use protocolVersion; a size of -1 means the
        /// stream holds no complete parameter, so nothing
        /// loads and aOffset is returned unchanged.
        /// </summary>
        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            int streamSize = CStructParam.getStreamSize(aStream, aOffset, aAvailable, protocolVersion);
            if (streamSize > -1)
            {
                pParam = new CStructParam(pTracer, pTraceThisArgOn, aStream, aOffset,
                                          streamSize, protocolVersion);
                // Copies the structure's null-byte count into the inherited pNbNullBytes field at
                // load time.
                pNbNullBytes = pParam.getNbNullBytes();
                setLoaded();
                if (isTraceDebugOn())
                {
                    traceLoad(null, aStream, aOffset, aAvailable, streamSize);
                }
                // Advances by the probed size: offset 20 with a 12-byte parameter returns 32.
                aOffset += streamSize;
            }
            return aOffset;
        }

        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            if (hasResu())
            {
                // Writes the argument as " id=[...]", with the structure's own description between
                // the brackets; an unset argument adds nothing.
                aSB.append(' ').append(pNodeDefinitionArg.getId()).append(
                                                                           "=[");
                pParam.addDescrInSB(aSB);
                aSB.append(']');
            }
            return aSB;
        }

        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            if (hasResu())
            {
                aTB.append(' ').append(pNodeDefinitionArg.getId()).append(
                        "=[");
                pParam.addDescrInTB(aTB);
                aTB.append(']');
            }
            return aTB;
        }

        internal override java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
        {
            // The start and end tags are written even when no structure is set, which gives an
            // empty element.
            addXmlTagStartInSB(aSB);
            if (hasResu())
            {
                pParam.addXmlViewInSB(aSB);
            }
            addXmlTagEndInSB(aSB);
            return aSB;
        }

        public override int getLengthOfDescr()
        {
            // Size estimate for the description: 32 plus the structure's own estimate, or just 32
            // when unset. For example, 32 + 50 = 82.
            return 32 + (!hasResu() ? 0 : pParam.getLengthOfDescr());
        }

        public virtual CStructParam getParam()
        {
            return pParam;
        }

        internal override int getSerializedLength()
        {
            // Reads the length from the structure without checking hasResu, so a structure must
            // already be set.
            return pParam.getSerializedLength();
        }

        public override string getStringValue()
        {
            if (pStringValue == null)
            {
                // Cached on the first call that finds a structure; with no structure the result
                // stays null and is recomputed on the next call.
                pStringValue = (hasResu() ? pParam.getValue() : null);
            }
            return pStringValue;
        }

        public override int getStringValueLength()
        {
            // Reads only the cached text and does not call getStringValue, so the result is 0
            // until that method has cached a value.
            return (pStringValue != null ? java.lang.String.instancehelper_length(pStringValue) : 0);
        }

        public override string getXmlValue()
        {
            string result;
            if (!hasResu())
            {
                result = null;
            }
            else
            {
                result = pParam.getXmlValue();
            }
            return result;
        }

        [Obsolete]
        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            // Forwards to the versioned load with the fixed protocol version 150068.
            return load(aStream, aOffset, aAvailable, 150068);
        }

        [Obsolete]
        internal override int serialize(byte[] aStream, int aOffset)
        {
            // Writes nothing and returns aOffset unchanged.
            return aOffset;
        }

        internal override void setArgValue(object aValue)
        {
            try
            {
                // Only a ready-made CStructParam is accepted; strings and other types are rejected
                // with a ClassCastException, which is traced and rethrown.
                if (aValue is CStructParam)
                {
                    pParam = (CStructParam)aValue;
                }
                else
                {
                    string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object)this)));
                    throw new java.lang.ClassCastException(message);
                }
            }
            catch (global::System.Exception e)
            {
                global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
                throw;
            }
        }
    }
}
