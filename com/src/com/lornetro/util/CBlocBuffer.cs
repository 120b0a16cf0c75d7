/*
 * Holds one fixed-capacity block of bytes and tracks how many of them are in use. Data is appended
 * after the used part, copied out, or cut out of the middle by shifting the bytes that follow it
 * down. Capacity is set once in the constructor and never grows, so callers check free space with
 * isLargeEnougth before appending.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util;
using java.lang;
#pragma warning disable 109

namespace com.lornetro.util
{
	[SourceFile("CBytesBufferMemory.java")]
	internal class CBlocBuffer : Object
	{
		/// <summary>
		/// Backing array; its length is the block capacity, and only the first pLength bytes hold
		/// data.
		/// </summary>
		private byte[] pBuffer;

		private long pLength;

		[LineNumberTable(141), MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] newByteArray(long aBlocSize)
		{
			// The capacity is narrowed to int through toInt, so only sizes that fit in an int
			// behave as expected.
			return new byte[CBlocBuffer.toInt(aBlocSize)];
		}

		[LineNumberTable(22), MethodImpl(MethodImplOptions.NoInlining)]
		internal static int toInt(long aValue)
		{
			// Long.intValue keeps the low 32 bits, so 4294967301 (2^32 + 5) becomes 5.
			return new Long(aValue).intValue();
		}

		[LineNumberTable(111), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getLength()
		{
			return this.pLength;
		}

		[LineNumberTable(97), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getBlocSize()
		{
			return this.pBuffer.Length;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 105, 107, 110, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CBlocBuffer(long aBlocSize, int aDefaultSize)
		{
			// A requested size below the default is raised to it, so a request of 100 with a
			// default of 8192 allocates 8192 bytes.
			aBlocSize = java.lang.Math.max(aBlocSize, (long)aDefaultSize);
			this.pBuffer = this.newByteArray(aBlocSize);
			this.pLength = 0L;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 98, 100, 131, 122, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int addBytes(byte[] aBuffer, int aOffset, int aLen)
		{
			int result;
			if (aBuffer == null)
			{
				result = 0;
			}
			else
			{
				// Writes at pLength without checking capacity; the caller must first make sure
				// aLen bytes fit.
				ByteCodeHelper.arraycopy_primitive_1(aBuffer, aOffset, this.pBuffer, CBlocBuffer.toInt(this.pLength), aLen);
				this.pLength += (long)aLen;
				result = aLen;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 162, 109, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int copyInBytes(byte[] aBuffer, int aOffset)
		{
			int length = CBlocBuffer.toInt(this.pLength);
			// Only the used bytes are copied, and the return value lets a caller advance its write
			// offset.
			ByteCodeHelper.arraycopy_primitive_1(this.pBuffer, 0, aBuffer, aOffset, length);
			return length;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 104, 105
		})]
		internal virtual long delete()
		{
			// Keeps the array and its capacity, so the block can be refilled from position zero.
			long result = this.pLength;
			this.pLength = 0L;
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 66, 101, 106, 102, 127, 5,
			133, 170, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long delete(long aOffset, long aLen)
		{
			// rangeEnd is the end of the range to delete; tailLength is how many bytes follow it and must be
			// shifted down.
			long rangeEnd = aOffset + aLen;
			long tailLength = this.pLength - rangeEnd;
			long deleted;
			if (tailLength > 0L)
			{
				ByteCodeHelper.arraycopy_primitive_1(this.pBuffer, CBlocBuffer.toInt(rangeEnd), this.pBuffer, CBlocBuffer.toInt(aOffset), CBlocBuffer.toInt(tailLength));
				deleted = aLen;
			}
			else
			{
				// The range reaches or passes the end, so everything from aOffset onward is
				// dropped. For pLength 10, aOffset 6 and aLen 10, tailLength is -6 and 4 bytes are
				// deleted, which is fewer than aLen.
				deleted = this.pLength - aOffset;
			}
			this.pLength -= deleted;
			return deleted;
		}

		[LineNumberTable(104)]
		internal virtual byte[] getBuffer()
		{
			// Returns the whole array, including the unused capacity past pLength.
			return this.pBuffer;
		}

		[LineNumberTable(118), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isEmpty()
		{
			return this.getLength() == 0L;
		}

		[LineNumberTable(126), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isLargeEnougth(int aLen)
		{
			return (long)this.getBlocSize() - this.getLength() >= (long)aLen;
		}

		[LineNumberTable(133)]
		internal virtual bool isUTF8()
		{
			// Tests the first three bytes against the UTF-8 byte order mark, regardless of pLength.
			return this.pBuffer.Length > 2 && this.pBuffer[0] == 239 && this.pBuffer[1] == 187 && this.pBuffer[2] == 191;
		}
	}
}
