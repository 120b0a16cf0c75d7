/*
 * Holds a table argument of raw bytes and moves it between a list of values, the wire stream and
 * display strings. On the wire the table is a short element count followed by one byte per
 * element; load parses this layout, serialize writes it, and getSerializedLength gives its total
 * size. setArgValue rebuilds pValues from a list whose elements may be strings or boxed numbers.
 * The getters read single elements back as bytes, ints in 0..255 or hex text.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Runtime;
using java.io;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgTblByte : CNodeArgTbl, IDescriber, ITraceDescriber
    {
		internal CNodeArgTblByte(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        /// <summary>
        /// Element storage used by this class and its subclasses; nothing here assigns it before
        /// load or setArgValue, so the length and serialize methods need one of those to have run
        /// first.
        /// </summary>
        protected internal byte[] pValues;

        public virtual byte[] getBytes()
        {
            // Returns the live array, not a copy, so a caller that writes into it changes the
            // argument.
            return pValues;
        }

        internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
        {
            // If there are too few bytes even for the count prefix, aOffset is returned unchanged,
            // which tells the caller nothing was consumed.
            if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
            {
                try
                {
                    var count = CBytesFacilities.bytesToShort(aStream, aOffset);
                    var length = CNodeArgShort.STREAM_LENGTH + count;
                    // The whole table must be present before anything is set. For a count of 3,
                    // aAvailable must be at least CNodeArgShort.STREAM_LENGTH + 3; otherwise the
                    // offset is returned as passed in.
                    if (aAvailable >= length)
                    {
                        var context = aOffset + CNodeArgShort.STREAM_LENGTH;
                        setNbElement(count);
                        pValues = new byte[count];
                        for (var index = 0; index < count; index++)
                        {
                            pValues[index] = aStream[context + index];
                        }

                        setLoaded();
                        if (isTraceDebugOn())
                        {
                            traceLoad(null, aStream, aOffset, aAvailable, length);
                        }

                        // On success the offset moves past both prefix and content, ready for the
                        // next argument in the stream.
                        aOffset += length;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while parsing, such as reading past the end of the array, is
                    // reported as a protocol error that names only the exception class.
                    throw new CCommException(CCommException.ERR_ARG_PROTOCOL,
                                             new java.lang.StringBuilder().append("can't load table of bytes argument. ")
                                                                          .append(java.lang.Object.instancehelper_getClass(ex)
                                                                                      .toString())
                                                                          .toString());
                }
            }

            return aOffset;
        }

        internal override int getSerializedContentLength()
        {
            return pValues.Length;
        }

        internal override int serializeContent(byte[] aStream, int aOffset)
        {
            return CBytesFacilities.appendBytesInBuffer(aStream, aOffset, pValues);
        }

        /// <summary>
        /// Strings are parsed with parseByte, whose range is -128..127, so "200" is rejected. Boxed
        /// numbers are narrowed with byteValue, which keeps the low 8 bits, so an Integer of 300
        /// becomes 44.
        /// </summary>
        private void setOneArgValue(int aIdx, object aValue)
        {
            try
            {
                if (aValue is String)
                {
                    pValues[aIdx] = java.lang.Byte.parseByte((String) aValue);
                }
                else
                {
                    if (aValue is java.lang.Byte)
                    {
                        pValues[aIdx] = ((java.lang.Byte) aValue).byteValue();
                    }
                    else
                    {
                        if (aValue is java.lang.Integer)
                        {
                            pValues[aIdx] = ((java.lang.Integer) aValue).byteValue();
                        }
                        else
                        {
                            if (aValue is java.lang.Long)
                            {
                                pValues[aIdx] = ((java.lang.Long) aValue).byteValue();
                            }
                            else
                            {
                                if (aValue is java.lang.Double)
                                {
                                    pValues[aIdx] = ((java.lang.Double) aValue).byteValue();
                                }
                                else
                                {
                                    var message =
                                        CStringFacilities.sprintf(MESS_CLASS_NOT_VALID,
                                                                  java.lang.Object.instancehelper_getClass(aValue).getName(),
                                                                  CStringFacilities.getClasseName(
                                                                      java.lang.Object.instancehelper_getClass(this)));
                                    throw new java.lang.ClassCastException(message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion errors, including unsupported types and strings that cannot be
                // parsed, are traced and swallowed; the element keeps its previous value, which is
                // zero after the fresh array in setArgValue.
                pTracer.trace(this, LIB_METHOD_SETONEARGVALUE, ex);
            }
        }

        internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
        {
            // protocolVersion is ignored, because the layout read here does not depend on it.
            return load(aStream, aOffset, aAvailable);
        }

        public virtual byte getByteValue(int aIdx)
        {
            return pValues[aIdx];
        }

        public virtual int getIntValue(int aIdx)
        {
            // Masking with 255 gives the element as a value in 0..255.
            return 255 & pValues[aIdx];
        }

        internal override int getSerializedLength()
        {
            return CNodeArgShort.STREAM_LENGTH + getSerializedContentLength();
        }

        public override String getStringValue(int aIdx)
        {
            return CBytesFacilities.byte2Hexa(pValues[aIdx]);
        }

        public override int getStringValueLength()
        {
            return size() * 4;
        }

        internal override int serialize(byte[] aStream, int aOffset)
        {
            // The prefix is the element count; with one-byte elements this is also the content
            // length in bytes, which is what load reads back.
            aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, pValues.Length);
            aOffset = serializeContent(aStream, aOffset);
            return aOffset;
        }

        internal override void setArgValue(object aValue)
        {
            try
            {
                if (!(aValue is ArrayList))
                {
                    var message =
                        CStringFacilities.sprintf(MESS_CLASS_NOT_VALID,
                                                  java.lang.Object.instancehelper_getClass(aValue).getName(),
                                                  CStringFacilities.getClasseName(
                                                      java.lang.Object.instancehelper_getClass(this)));
                    throw new java.lang.ClassCastException(message);
                }

                var arrayList = (ArrayList) aValue;
                var count = arrayList.size();
                // The count is set and a new array allocated before conversion, so a failed
                // element stays zero and does not shift the elements after it.
                setNbElement(count);
                pValues = new byte[count];
                for (var index = 0; index < count; index++)
                {
                    setOneArgValue(index, arrayList.get(index));
                }
            }
            catch (Exception ex)
            {
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
                // Arguments that are not lists are traced and rethrown here; per-element failures
                // never arrive here because setOneArgValue swallows them.
                throw;
            }
        }
    }
}
