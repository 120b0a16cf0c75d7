/*
 * Stores a table of bytes in which each byte packs eight boolean flags, most significant bit
 * first, and keeps the inherited byte-table wire format for loading and serializing. setArgValue
 * takes a list with one string per byte and turns each string into bits through setOneArgValue.
 * getBooleanValue reads one flag back, and getStringValue(aIdx) joins all eight flags of a byte
 * with semicolons.
 */
using System;
using com.lornetro.util;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
    public class CNodeArgTblBooleans : CNodeArgTblByte, IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
		internal CNodeArgTblBooleans(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

        public virtual string getStringValue(int aIdx, int aIdy)
        {
            // Java's String.valueOf on a boolean gives "true" or "false".
            return java.lang.String.valueOf(getBooleanValue(aIdx, aIdy));
        }

        internal virtual StringBuilder addValueInSB(int aIdx, StringBuilder aSB)
        {
            // All eight flags are always written, so a byte of 0xA0 gives
            // "true;false;true;false;false;false;false;false".
            for (var index = 0; index < 8; index++)
            {
                if (index > 0)
                {
                    aSB.append(';');
                }

                aSB.append(getStringValue(aIdx, index));
            }

            return aSB;
        }

        public virtual bool getBooleanValue(int aIdx, int aIdy)
        {
            // Subtraction binds tighter than the shift, so the mask is 1 << (7 - aIdy): aIdy 0
            // tests bit 7 and aIdy 7 tests bit 0, with aIdy expected in 0..7.
            return (pValues[aIdx] & (1 << 7 - aIdy)) != 0;
        }

        private void setOneArgValue(int aIdx, object aValue)
        {
            try
            {
                if (!(aValue is string))
                {
                    var message =
                        CStringFacilities.sprintf(MESS_CLASS_NOT_VALID,
                                                  java.lang.Object.instancehelper_getClass(aValue).getName(),
                                                  CStringFacilities.getClasseName(
                                                      java.lang.Object.instancehelper_getClass(this)));
                    throw new ClassCastException(message);
                }

                // Any character other than '0' sets its bit, and characters after the eighth are
                // ignored, so "101" gives 128 + 32 = 160, and "x" sets bit 7 just as "1" does.
                var bits = (string) aValue;
                // The byte is cleared first because bits are added rather than or-ed in; each bit
                // is added at most once, so the sum never carries.
                pValues[aIdx] = 0;
                if (aValue != null)
                {
                    var count = bits.Length;
                    if (count > 8)
                    {
                        count = 8;
                    }

                    for (var index = 0; index < count; index++)
                    {
                        if (bits[index] != '0')
                        {
                            pValues[aIdx] = (byte) (pValues[aIdx] + (1 << 7 - index));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are traced and swallowed, so when called from setArgValue a bad element
                // leaves its byte at zero and the loop moves on to the next element.
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
            }
        }

        public override string getStringValue(int aIdx)
        {
            var stringBuilder = new StringBuilder(64);
            addValueInSB(aIdx, stringBuilder);
            return stringBuilder.toString();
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
                    throw new ClassCastException(message);
                }

                var arrayList = (ArrayList) aValue;
                var count = arrayList.size();
                // The count is set and a fresh zeroed array is allocated before any element is
                // converted, so the table size matches the list even when some elements fail.
                setNbElement(count);
                pValues = new byte[count];
                for (var index = 0; index < count; index++)
                {
                    setOneArgValue(index, arrayList.get(index));
                }
            }
            catch (System.Exception ex)
            {
                // Only failures outside the per-element conversion reach this point, such as an
                // argument that is not a list; they are traced and rethrown.
                pTracer.trace(this, LIB_METHOD_SETARGVALUE, ex);
                throw;
            }
        }
    }
}
