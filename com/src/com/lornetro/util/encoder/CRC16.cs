/*
 * Accumulates a 16-bit cyclic redundancy check in the public field value. Callers reset it, pass
 * bytes one at a time to update, and read value afterwards. Each byte's bits enter most
 * significant first, with a feedback XOR whenever bit 15 is set, and value is cut to 16 bits after
 * every byte.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.util.encoder
{
    [SourceFile("CRC16.java")]
    public class CRC16 : java.lang.Object
    {
        [LineNumberTable(new byte[]
        {
            159, 134, 98, 105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRC16()
        {
            value = 0;
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 97, 68, 99, 103, 101, 103, 111, 153,
            241, 58, 231, 73, 115
        })]
        public virtual void update(byte aByte)
        {
            // The sbyte cast sign-extends, but only bit 8 is read after each shift. That bit holds
            // original bits 7 down to 0 in turn, so the extension has no effect.
            int byteValue = (int)((sbyte)aByte);
            int bits = byteValue;
            for (int i = 7; i >= 0; i--)
            {
                bits <<= 1;
                int bit = (bits >> 8) & 1;
                // Bit 15 of value decides whether feedback is applied. Within this loop value may
                // grow past 16 bits, but higher bits never reach bit 15 or below, so masking after
                // the loop gives the same result.
                if ((int)(value & 32768) != 0)
                {
                    // Addition binds tighter than ^, so the new bit is added before the XOR.
                    value = ((int)(value << 1) + bit ^ 4129);
                }
                else
                {
                    value = (int)(value << 1) + bit;
                }
            }
            // Example: starting from 0, byte 0x80 feeds a 1 bit and then seven 0 bits with no
            // feedback, leaving value at 128.
            value &= 65535;
        }

        [LineNumberTable(new byte[]
        {
            159, 128, 98, 104
        })]
        public virtual void reset()
        {
            value = 0;
        }

        /// <summary>
        /// The current checksum. It is public and writable, so callers can read it or set a start
        /// value before calling update.
        /// </summary>
        public int value;
    }
}
