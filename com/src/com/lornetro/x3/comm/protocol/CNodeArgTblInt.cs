/*
 * Stores a table of 32-bit integers, overriding the wire format and element conversion and
 * inheriting the rest of its behaviour from CNodeArgTblShort. serialize writes a short prefix that
 * holds the content length in bytes, then each int in turn. load divides that prefix by
 * CNodeArgInt.STREAM_LENGTH to get the element count and then reads the values. setOneArgValue
 * turns a string or boxed number into an int.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Runtime;
using java.io;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgTblInt : CNodeArgTblShort, IDescriber, ITraceDescriber
    {
		internal CNodeArgTblInt(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        internal override int getSerializedContentLength()
        {
            // The content size is the element count times the int width; for example, three
            // elements take 3 * CNodeArgInt.STREAM_LENGTH bytes.
            return pValues.Length * CNodeArgInt.STREAM_LENGTH;
        }

        internal override int serializeContent(byte[] aStream, int aOffset)
        {
            var length = pValues.Length;
            for (var index = 0; index < length; index++)
            {
                // Each int is appended in turn, and the returned offset feeds the next write, so
                // the loop ends just past the last element.
                aOffset = CBytesFacilities.appendIntInBuffer(aStream, aOffset, pValues[index]);
            }

            return aOffset;
        }

        internal override int getSerializedLength()
        {
            return CNodeArgShort.STREAM_LENGTH + getSerializedContentLength();
        }

        internal override int load(byte[] aStream, int aOffset, int aAvailable)
        {
            // If there is no room for the prefix, the offset comes back unchanged, meaning nothing
            // was consumed.
            if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
            {
                try
                {
                    var contentLength = CBytesFacilities.bytesToShort(aStream, aOffset);
                    var length = CNodeArgShort.STREAM_LENGTH + contentLength;
                    // The full prefix-plus-content span must be available before anything is set,
                    // so a truncated stream leaves the argument untouched.
                    if (aAvailable >= length)
                    {
                        // This is integer division: a prefix of 2 * CNodeArgInt.STREAM_LENGTH + 1
                        // still gives 2 elements, and the offset below still advances past the
                        // extra byte.
                        var count = contentLength / CNodeArgInt.STREAM_LENGTH;
                        setNbElement(count);
                        pValues = new int[count];
                        // Elements are read starting after the full CNodeArgShort.STREAM_LENGTH
                        // prefix used in the length calculation.
                        var start = aOffset + CNodeArgShort.STREAM_LENGTH;
                        for (var index = 0; index < count; index++)
                        {
                            pValues[index] =
                                CBytesFacilities.bytesToInt(aStream, start + index * CNodeArgInt.STREAM_LENGTH);
                        }

                        setLoaded();
                        if (isTraceDebugOn())
                        {
                            traceLoad(null, aStream, aOffset, aAvailable, length);
                        }

                        // The offset advances by the prefix plus the declared content length, not
                        // by count times the element width.
                        aOffset += length;
                    }
                }
                catch (Exception ex)
                {
                    // Any parse failure becomes a protocol error that carries only the exception
                    // class name.
                    throw new CCommException(CCommException.ERR_ARG_PROTOCOL,
                                             new java.lang.StringBuilder().append("can't load table of shorts argument. ")
                                                                          .append(java.lang.Object.instancehelper_getClass(ex)
                                                                                      .toString())
                                                                          .toString());
                }
            }

            return aOffset;
        }

        /// <summary>
        /// Writes the content byte length into the short prefix, which load divides by the
        /// element width.
        /// </summary>
        internal override int serialize(byte[] aStream, int aOffset)
        {
            var length = getSerializedContentLength();
            // Unlike the byte table, which writes pValues.Length, this prefix differs from the
            // element count whenever the element width is greater than one.
            aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, length);
            aOffset = serializeContent(aStream, aOffset);
            return aOffset;
        }

        internal override void setOneArgValue(int aIdx, object aValue)
        {
            try
            {
                // Strings go through Integer.parseInt and boxed numbers through intValue. A Long
                // keeps its low 32 bits, so 4294967297 becomes 1, and a Double is truncated toward
                // zero, so 3.9 becomes 3 and -3.9 becomes -3.
                if (aValue is String)
                {
                    pValues[aIdx] = java.lang.Integer.parseInt((String) aValue);
                }
                else
                {
                    if (aValue is java.lang.Byte)
                    {
                        pValues[aIdx] = ((java.lang.Byte) aValue).intValue();
                    }
                    else
                    {
                        if (aValue is java.lang.Short)
                        {
                            pValues[aIdx] = ((java.lang.Short) aValue).intValue();
                        }
                        else
                        {
                            if (aValue is java.lang.Integer)
                            {
                                pValues[aIdx] = ((java.lang.Integer) aValue).intValue();
                            }
                            else
                            {
                                if (aValue is java.lang.Long)
                                {
                                    pValues[aIdx] = ((java.lang.Long) aValue).intValue();
                                }
                                else
                                {
                                    if (aValue is java.lang.Double)
                                    {
                                        pValues[aIdx] = ((java.lang.Double) aValue).intValue();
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
            }
            catch (Exception ex)
            {
                // Failures, including unsupported types and strings that parseInt rejects, are
                // traced and swallowed, so the element keeps whatever it held and the caller is
                // not told.
                pTracer.trace(this, LIB_METHOD_SETONEARGVALUE, ex);
            }
        }
    }
}
