/*
 * Growable byte buffer: bytes are appended at a write position that also serves as the logical
 * size, and the backing array is replaced by a larger copy whenever an append would reach its end.
 * toArray, copyTo and toString read by copying out of the first getSize bytes, and checkUTF_8
 * scans those same bytes for a multi-byte UTF-8 pattern. The growth step set at construction
 * decides how much room each reallocation adds.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util.rsrc
{
    [SourceFile("CXRsrcByteArray.java")]
    public class CXRsrcByteArray : java.lang.Object
    {
        // Fields 

        private const int H80 = 128;

        private const int HBF = 191;

        private const int HC0 = 192;

        private const int HFD = 253;

        private const int H7F = 127;

        /// <summary>
        /// Extra capacity for each reallocation; the multi-byte add may add several steps at once.
        /// </summary>
        private int pGrowthSize;

        /// <summary>
        /// Next free index and also the count of valid bytes; anything at or beyond it is unused
        /// capacity.
        /// </summary>
        private int pStackPointer;

        private int pInitSize;

        private byte[] pArray;

        // Constructors

        [LineNumberTable(
            new byte[] {
                159, 136, 98, 233, 56, 108, 108, 104, 232, 70,
                115, 115, 114
            })]
        public CXRsrcByteArray(int aInitSize, int aGrowthSize)
        {
            pInitSize = 1024;
            pGrowthSize = 1024;
            pArray = null;
            pStackPointer = 0;
            // Negative arguments fall back to 1024 bytes of initial capacity and a 256-byte growth
            // step.
            pInitSize = aInitSize >= 0 ? aInitSize : 1024;
            pGrowthSize = aGrowthSize >= 0 ? aGrowthSize : 256;
            pArray = new byte[pInitSize];
        }

        /// <summary>
        /// The growth step is a quarter of the initial size, and 1 when that quarter rounds to
        /// zero: 1024 gives 256, and 3 gives 1.
        /// </summary>
        [LineNumberTable(
            new byte[] {
                159, 134, 98, 109
            })]
        public CXRsrcByteArray(int aInitSize)
            : this(aInitSize, aInitSize / 4 != 0 ? aInitSize / 4 : 1)
        {
        }

        [LineNumberTable(
            new byte[] {
                159, 125, 130, 127, 13, 146, 123, 112, 118, 136,
                117, 143
            })]
        public virtual void add(byte[] aBytes, int aPos, int aSize)
        {
            // The call is silently ignored unless the bytes are non-empty, 0 <= aPos < aBytes.Length,
            // aSize > 0 and aPos + aSize <= aBytes.Length.
            if (aBytes != null && aBytes.Length > 0 && aPos >= 0 && aPos < aBytes.Length && (aSize > 0 && aSize <= aBytes.Length - aPos))
            {
                // Growth also happens when the data would exactly fill the array. The array gains
                // (aSize / pGrowthSize + 1) steps, which for a positive step always exceeds aSize:
                // with 1024 bytes, 1000 used, aSize 100 and step 256, 100/256 = 0, so one step is
                // added and the array becomes 1280 bytes.
                if (pStackPointer + aSize >= pArray.Length)
                {
                    int length = aSize;
                    int iSize = pGrowthSize;
                    int iMultTmp;
                    if (iSize == -1)
                    {
                        iMultTmp = -length;
                    }
                    else
                        iMultTmp = length / iSize;
                    int iMultNew = (iMultTmp + 1) * pGrowthSize;
                    byte[] newArray = new byte[pArray.Length + iMultNew];
                    ByteCodeHelper.arraycopy_primitive_1(pArray, 0, newArray, 0, pArray.Length);
                    pArray = newArray;
                }
                // Appends at the write position, then moves it forward by aSize.
                ByteCodeHelper.arraycopy_primitive_1(aBytes, aPos, pArray, pStackPointer, aSize);
                pStackPointer += aSize;
            }
        }

        [LineNumberTable(94)]
        public virtual int getSize()
        {
            return pStackPointer;
        }

        [LineNumberTable(
            new byte[] {
                159, 127, 162, 105, 141
            })]
        public virtual void add(byte[] aBytes)
        {
            if (aBytes != null && aBytes.Length > 0)
            {
                add(aBytes, 0, aBytes.Length);
            }
        }

        [LineNumberTable(
            new byte[] {
                159, 121, 98, 104, 118, 144
            })]
        public virtual byte[] copyTo(byte[] aBytes)
        {
            // Null or zero-length destinations are returned unchanged; otherwise the first
            // min(destination length, getSize()) bytes are copied in, and any remaining
            // destination bytes are left as they were.
            if (aBytes != null && aBytes.Length != 0)
            {
                int iMin;
                if (aBytes.Length <= getSize())
                    iMin = aBytes.Length;
                else
                    iMin = getSize();
                ByteCodeHelper.arraycopy_primitive_1(pArray, 0, aBytes, 0, iMin);
            }
            return aBytes;
        }

        [LineNumberTable(
            new byte[] {
                159, 115, 98, 123, 101, 104, 113, 99
            })]
        public virtual byte[] toArray(int aPos, int aSize)
        {
            // The length is clamped to 0..getSize(): with 100 bytes stored, toArray(0, 500)
            // returns 100 bytes, and a clamped length of zero returns a new empty array.
            int iSize = aSize >= 0 ? aSize < getSize() ? aSize : getSize() : 0;
            if (iSize > 0)
            {
                byte[] newArray = new byte[iSize];
                ByteCodeHelper.arraycopy_primitive_1(pArray, aPos, newArray, 0, newArray.Length);
                return newArray;
            }
            return new byte[0];
        }

        [LineNumberTable(99)]
        public virtual byte[] toArray()
        {
            return toArray(0, getSize());
        }

        [LineNumberTable(
            new byte[] {
                159, 133, 130, 110
            })]
        public CXRsrcByteArray()
            : this(1024)
        {
        }

        [LineNumberTable(
            new byte[] {
                159, 131, 97, 68, 112, 117, 118, 136, 111, 111
            })]
        public virtual void add(byte aByte)
        {
            int inum = (sbyte)aByte;
            // Single-byte appends grow the array by exactly one growth step once it is full.
            if (pStackPointer >= pArray.Length)
            {
                byte[] newArray = new byte[pArray.Length + pGrowthSize];
                ByteCodeHelper.arraycopy_primitive_1(pArray, 0, newArray, 0, pArray.Length);
                pArray = newArray;
            }
            pArray[pStackPointer] = (byte)inum;
            pStackPointer++;
        }

        [LineNumberTable(
            new byte[] {
                159, 128, 66, 103, 140
            })]
        public virtual void add(byte[] aBytes, int aSize)
        {
            // An aSize of zero does nothing here; any other invalid size is rejected by the
            // three-argument add.
            if (aBytes != null && aSize != 0)
            {
                add(aBytes, 0, aSize);
            }
        }

        [LineNumberTable(104)]
        public virtual byte[] toArray(int aPos)
        {
            // Copies from aPos to the end of the content: with 100 bytes stored, toArray(10)
            // returns the 90 bytes starting at index 10.
            return toArray(aPos, getSize() - aPos);
        }

        [Throws(new string[] {
            "java.lang.Exception"
        })]
        [LineNumberTable(119)]
        public virtual string toString(string aCharSet)
        {
            // Decodes all buffered bytes with the named charset through Java's String constructor,
            // so an unknown charset name raises an exception.
            return java.lang.String.newhelper(toArray(), aCharSet);
        }

        [LineNumberTable(
            new byte[] {
                159, 111, 162, 104, 99, 99, 106, 107, 159, 13,
                99, 131, 115, 131, 103, 131, 115, 101, 229, 49,
                234, 82
            })]
        public virtual bool checkUTF_8()
        {
            // Counts continuation bytes (128..191) that follow a lead byte (192..253). It rejects
            // the buffer when a lead byte is not followed by a continuation byte, or when a
            // continuation byte comes at the start or after an ASCII byte.
            int blockSize = getSize();
            int sequenceNbr = 0;
            int sequenceLength = 0;
            for (int ind = 0; ind < blockSize; ++ind)
            {
                // A C# byte is unsigned, so cur ranges over 0..255; bytes 254 and 255 match none
                // of the branches below and leave the state unchanged.
                int cur = pArray[ind];
                // sequenceLength is 0 at the start and after an ASCII byte, 1 right after a lead
                // byte, and 2 or more after continuation bytes.
                if (sequenceLength == 1 && (cur < 128 || cur > 191) || sequenceLength == 0 && cur >= 128 && cur <= 191)
                {
                    sequenceNbr = -1;
                    break;
                }
                if (cur >= 192 && cur <= 253)
                {
                    sequenceLength = 1;
                }
                if (cur <= 127)
                {
                    sequenceLength = 0;
                }
                if (cur >= 128 && cur <= 191)
                {
                    ++sequenceLength;
                    ++sequenceNbr;
                }
            }
            // True only when at least one continuation byte was seen and nothing was rejected:
            // bytes 195, 169 set the length to 1 and then count one continuation, giving true,
            // while pure ASCII gives false.
            return sequenceNbr > 0;
        }
    }
}
