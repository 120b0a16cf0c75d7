/*
 * Static helpers that turn numbers into big-endian byte arrays and back, write values into caller
 * buffers, render bytes as ".xHH" or ".d" text, parse ".xHH" text back to bytes, search byte
 * arrays and detect byte-order marks. The append methods write at a given position and return the
 * position just past what they wrote, so calls can be chained on one buffer; the ToBytes methods
 * allocate an array of exact width and delegate to them. The decoders read bytes as unsigned
 * values through unsignedByteToLong and add them most significant first. The BOM tables, hex digit
 * table and width fields are set by the static constructor and read by most methods.
 */
using System;

namespace com.lornetro.util
{
	/// <summary>
	/// Holds no instance state; every helper is static and shares only the tables and widths the
	/// static constructor fills in.
	/// </summary>
	public class CBytesFacilities : global::java.lang.Object
	{
		
		/// <summary>
		/// Byte-order-mark prefixes, compared against the start of a buffer by checkBOM and used
		/// for their lengths by both getBomLength overloads.
		/// </summary>
		private static byte[] BOM_UTF_16BE;
		
		private static byte[] BOM_UTF_16LE;
		
		private static byte[] BOM_UTF_32BE;
		
		private static byte[] BOM_UTF_32LE;
		
		private static byte[] BOM_UTF_8;

		private const string DEF_ISO_8859_1_CONSTANT_JAVA = "ISO-8859-1";

		private const string DEF_US_ASCII_CONSTANT_JAVA = "US-ASCII";

		private const string DEF_UTF_16_CONSTANT_JAVA = "UTF-16";

		private const string DEF_UTF_16BE_CONSTANT_JAVA = "UTF-16BE";

		private const string DEF_UTF_16LE_CONSTANT_JAVA = "UTF-16LE";

		private const string DEF_UTF_8_CONSTANT_JAVA = "UTF-8";

		/// <summary>
		/// Public encoding names that match the literal strings getEncoding returns and
		/// getBomLength(string) compares against; ISO-8859-1, US-ASCII and UTF-16 have no BOM
		/// branch there, so getBomLength gives 0 for them.
		/// </summary>
		public const string ENCODING_ISO_8859_1 = "ISO-8859-1";

		public const string ENCODING_US_ASCII = "US-ASCII";

		public const string ENCODING_UTF_16 = "UTF-16";

		public const string ENCODING_UTF_16BE = "UTF-16BE";

		public const string ENCODING_UTF_16LE = "UTF-16LE";

		public const string ENCODING_UTF_32BE = "UTF-32BE";

		public const string ENCODING_UTF_32LE = "UTF-32LE";

		public const string ENCODING_UTF_8 = "UTF-8";

		/// <summary>
		/// The only characters testCharsOfHexaBufferBytes accepts, prefix characters included; hex
		/// letters are uppercase only, so ".xff" fails validation while ".xFF" passes.
		/// </summary>
		private const string HEXA_BUFFER_DIGITS = ".x0123456789ABCDEF";

		/// <summary>
		/// Maps a nibble value 0 to 15 to its uppercase hex digit; indexed by the masked nibbles in
		/// the byte-to-hexa helpers.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]

		private static char[] HEXA_DIGITS;

		/// <summary>
		/// Two-character marker written before every byte by the hexa renderers and required at the
		/// start of a hexa buffer string.
		/// </summary>
		private const string HEXA_PREFIX = ".x";
		
		/// <summary>
		/// Byte widths of the encoded types, assigned in the static constructor; the bounds checks,
		/// loop counts and allocation sizes read them, so a change here changes how many bytes are
		/// read or written.
		/// </summary>
		public static int LEN_OF_BYTE;
		
		/// <summary>
		/// Number of bytes fourBytesToLong decodes, even though its bounds check still asks for
		/// LEN_OF_LONG bytes of room.
		/// </summary>
		public static int LEN_OF_FOUR_LONG;
		
		public static int LEN_OF_INT;
		
		public static int LEN_OF_LONG;
		
		public static int LEN_OF_SHORT;

		/// <summary>
		/// Message template whose two %s slots receive a required byte count and a type name,
		/// filled by builNotEnoughLargeMess.
		/// </summary>
		private const string MESS_NOT_ENOUGH_LARGE = "The byte array is not enough large. It should have at least [%s] bytes to accept an [%s]";

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
		public static void gz()
		{
		}

		/// <summary>
		/// Appends aAddedLen bytes of aAddedBuffer from aAddedOffset at aDestPos, writing in place
		/// when they fit and otherwise returning a new array; callers must keep the returned
		/// reference, since it may not be aDestBuffer.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.ArrayIndexOutOfBoundsException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 52, 130, 137, 108, 195, 107, 107, 108 })]
		public static byte[] appendInExpendableBuffer(byte[] aDestBuffer, int aDestPos, byte[] aAddedBuffer, int aAddedOffset, int aAddedLen)
		{
			byte[] result;
			// Room is measured from aDestPos to the end of the array, not from the array's length
			// as a whole.
			if (aDestBuffer.Length - aDestPos >= aAddedLen)
			{
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aAddedBuffer, aAddedOffset, aDestBuffer, aDestPos, aAddedLen);
				result = aDestBuffer;
			}
			else
			{
				// The new array is exactly aDestPos + aAddedLen long and only the first aDestPos
				// bytes of the old buffer are kept; for a 10-byte buffer, position 8 and 5 added
				// bytes, the result has 13 bytes and old bytes 8 and 9 are dropped.
				byte[] array = new byte[aDestPos + aAddedLen];
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aDestBuffer, 0, array, 0, aDestPos);
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aAddedBuffer, aAddedOffset, array, aDestPos, aAddedLen);
				result = array;
			}
			return result;
		}

		/// <summary>
		/// Allocates LEN_OF_LONG bytes and fills them through appendLongInBuffer, so 1L becomes
		/// seven zero bytes followed by 01.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 129, 130, 108, 106 })]
		public static byte[] longToBytes(long aLong)
		{
			byte[] array = new byte[global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG];
			global::com.lornetro.util.CBytesFacilities.appendLongInBuffer(array, 0, aLong);
			return array;
		}

		/// <summary>
		/// Renders the whole buffer; a null buffer fails on reading its length.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(596)]
		public static string byteBufferBin2Hexa(byte[] aBuffer)
		{
			return global::com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(aBuffer, 0, aBuffer.Length);
		}

		/// <summary>
		/// Decodes the first eight bytes of aBuffer big-endian; throws IllegalArgumentException
		/// when fewer than eight are present.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(675)]
		public static long bytesToLong(byte[] aBuffer)
		{
			return global::com.lornetro.util.CBytesFacilities.bytesToLong(aBuffer, 0);
		}

		/// <summary>
		/// Allocates LEN_OF_INT bytes and fills them big-endian, so 0x01020304 gives 01 02 03 04
		/// and -1 gives FF FF FF FF.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 137, 66, 108, 106 })]
		public static byte[] intToBytes(int aInt)
		{
			byte[] array = new byte[global::com.lornetro.util.CBytesFacilities.LEN_OF_INT];
			global::com.lornetro.util.CBytesFacilities.appendIntInBuffer(array, 0, aInt);
			return array;
		}

		/// <summary>
		/// Decodes the first four bytes big-endian, the inverse of intToBytes.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(644)]
		public static int bytesToInt(byte[] aBuffer)
		{
			return global::com.lornetro.util.CBytesFacilities.bytesToInt(aBuffer, 0);
		}

		/// <summary>
		/// Writes one byte at aPos and returns aPos + 1; throws IllegalArgumentException when aPos
		/// is at or past the end of the buffer.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.ArrayIndexOutOfBoundsException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 70, 130, 108, 177, 140 })]
		public static int appendByteInBuffer(byte[] aBuffer, int aPos, int aValue)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 2 bytes");
			}
			// Only the low eight bits of aValue are kept, so 0x1FF stores FF and 256 stores 00.
			aBuffer[aPos] = (byte)(aValue & 255);
			return aPos + global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE;
		}

		/// <summary>
		/// Builds the "not enough large" message by passing the size as a string and the type name
		/// into the two placeholders of MESS_NOT_ENOUGH_LARGE, as appendIntInBuffer does with (4,
		/// "int").
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(488)]
		private static string builNotEnoughLargeMess(int aSize, string aContent)
		{
			return global::com.lornetro.util.CStringFacilities.sprintf(global::com.lornetro.util.CBytesFacilities.MESS_NOT_ENOUGH_LARGE, global::java.lang.String.valueOf(aSize), aContent);
		}

		/// <summary>
		/// Returns the four characters '.', 'x', high digit, low digit for one byte, the array form
		/// of addByte2HexaInSB.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 13, 65, 68, 104, 102, 102, 115, 110 })]
		private static char[] byte2HexaInChars(byte mybyte)
		{
			// The byte is widened with its sign, but both nibble indexes are masked to 0..15, so
			// negative values still index HEXA_DIGITS within range.
			int num = (sbyte)mybyte;
			char[] hEXA_DIGITS = global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS;
			char[] obj = new char[]
			{
				'.',
				'x',
				hEXA_DIGITS[(240 & num) >> 4],
				hEXA_DIGITS[15 & num]
			};
			return obj;
		}

		/// <summary>
		/// Hands the whole buffer to CBase64Encoder and returns its string form.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 10, 162, 136 })]
		public static string byteBufferBin2Base64(byte[] aBuffer)
		{
			global::com.lornetro.util.encoder.CBase64Encoder cBase64Encoder = new global::com.lornetro.util.encoder.CBase64Encoder(aBuffer);
			return cBase64Encoder.getString();
		}

		/// <summary>
		/// Appends ".d" and then the padded decimal of the byte to aSB and returns the same builder
		/// for chaining.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 82, 97, 68, 106, 106, 111 })]
		public static global::java.lang.StringBuilder addByte2DecimalInSB(global::java.lang.StringBuilder aSB, byte mybyte)
		{
			// The value is the signed byte, so 0xFF is passed on as -1, not 255.
			int num = (sbyte)mybyte;
			aSB.append('.');
			aSB.append('d');
			aSB.append(global::com.lornetro.util.CStringFacilities.padNumString(num, 3));
			return aSB;
		}

		/// <summary>
		/// Renders aLong bytes from aOffset as consecutive ".xHH" groups, so {0x0A, 0xFF} gives
		/// ".x0A.xFF".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
	158,
	246,
	98,
	136,
	108,
	109,
	110,
	109,
	109,
	168,
	106,
	99,
	165,
	133,
	107,
	254,
	70,
	227,
	61,
	131,
	159,
	9
})]
		public static string byteBufferBin2Hexa(byte[] aBuffer, int aOffset, int aLong)
		{
			string result;
			// When the requested length runs past the buffer end, a diagnostic string listing
			// length, offset and count is returned in place of an exception, so callers get text
			// either way.
			if ((long)aLong > aBuffer.Length - aOffset)
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
				stringBuilder.append("byteBufferBin2Hexa : aLong < aBuffer.length - aOffset !");
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Buffer.length", aBuffer.Length);
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Offset", aOffset);
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Long", aLong);
				result = stringBuilder.toString();
			}
			else
			{
				// Each byte yields exactly four characters, so aLong * 4 is the final length of a
				// complete result.
				global::java.lang.StringBuilder hexaBuilder = new global::java.lang.StringBuilder(aLong * 4);
				int pos = aOffset;
				int end = aOffset + aLong;
				try
				{
					while (pos < end)
					{
						global::com.lornetro.util.CBytesFacilities.addByte2HexaInSB(hexaBuilder, aBuffer[pos]);
						pos++;
					}
				}
				catch (global::System.Exception exception)
				{
					// Only an index-out-of-bounds failure is caught, for example a negative
					// aOffset; the conversion yields null for any other exception, which is then
					// rethrown unchanged.
					global::java.lang.ArrayIndexOutOfBoundsException e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ArrayIndexOutOfBoundsException>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					// The output keeps the groups already built and ends with the exception text,
					// so a partial rendering comes back as a string.
					hexaBuilder.append(new global::java.lang.StringBuilder().append(" ArrayIndexOutOfBoundsException").append(e.getLocalizedMessage()).toString());
				}
				result = hexaBuilder.toString();
			}
			return result;
		}

		/// <summary>
		/// Appends ".x" and two uppercase hex digits to aSB; for 0xAB the sign-extended value is
		/// -85, (240 &amp; -85) &gt;&gt; 4 is 10 giving 'A', and 15 &amp; -85 is 11 giving 'B'.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 74, 65, 68, 106, 106, 119, 114 })]
		public static global::java.lang.StringBuilder addByte2HexaInSB(global::java.lang.StringBuilder aSB, byte mybyte)
		{
			int num = (sbyte)mybyte;
			aSB.append('.');
			aSB.append('x');
			char[] hEXA_DIGITS = global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS;
			aSB.append(hEXA_DIGITS[(240 & num) >> 4]);
			aSB.append(global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS[15 & num]);
			return aSB;
		}

		/// <summary>
		/// Reads LEN_OF_INT bytes from aPos as a big-endian int after checking that at least four
		/// bytes remain.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 235, 162, 108, 145, 99, 139, 25, 199 })]
		public static int bytesToInt(byte[] aBuffer, int aPos)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_INT)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 4 bytes");
			}
			int num = 0;
			for (int i = 0; i < global::com.lornetro.util.CBytesFacilities.LEN_OF_INT; i++)
			{
				// The byte at aPos + 3 - i is shifted by 8 * i, so the last of the four bytes is
				// least significant; bytes 00 00 01 02 give 258.
				num = (int)(num + (global::com.lornetro.util.CBytesFacilities.unsignedByteToLong(aBuffer[aPos + 3 - i]) << (8 * i)));
			}
			return num;
		}

		/// <summary>
		/// Returns the byte as an unsigned value from 0 to 255, as a long so the decoders can shift
		/// it by up to 56 bits.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 84, 97, 68 })]
		public static long unsignedByteToLong(byte b)
		{
			int num = (sbyte)b;
			// The sign-extended value is split into bit 7 and bits 0..6 and summed; for 0xFF the
			// value is -1, giving 128 + 127 = 255.
			return (long)(num & 128) + (long)(num & 127);
		}

		/// <summary>
		/// Reads LEN_OF_LONG bytes from aPos as a big-endian long after checking that at least
		/// eight bytes remain.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 227, 130, 108, 145, 100, 139, 23, 199 })]
		public static long bytesToLong(byte[] aBuffer, int aPos)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 8 bytes");
			}
			long num = 0L;
			for (int i = 0; i < global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG; i++)
			{
				// The first byte is shifted by 56 bits, so a top byte of 0x80 or above produces a
				// negative result, matching appendLongInBuffer's encoding.
				num += global::com.lornetro.util.CBytesFacilities.unsignedByteToLong(aBuffer[aPos + 7 - i]) << (8 * i);
			}
			return num;
		}

		/// <summary>
		/// True when indexOf finds the pattern within the aLen bytes starting at aOffset.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(818)]
		public static bool contains(byte[] data, int aOffset, int aLen, byte[] pattern)
		{
			return global::com.lornetro.util.CBytesFacilities.indexOf(data, aOffset, aLen, pattern) > -1;
		}

		/// <summary>
		/// Searches for pattern inside data[aOffset, aOffset + aLen) with the Knuth-Morris-Pratt
		/// method and returns the index in data of the first match, or -1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 145, 98, 137, 131, 104, 99, 101, 135, 141, 137, 137, 133, 134, 232, 52, 231, 79 })]
		public static int indexOf(byte[] data, int aOffset, int aLen, byte[] pattern)
		{
			int result;
			// A non-positive length or a negative offset returns -1 without touching either array.
			if (aLen < 1 || aOffset < 0)
			{
				result = -1;
			}
			else
			{
				// The failure table lets the scan fall back inside the pattern, so data positions
				// are never re-read.
				int[] array = global::com.lornetro.util.CBytesFacilities.computeFailure(pattern);
				int num = 0;
				int end = aOffset + aLen;
				for (int i = aOffset; i < end; i++)
				{
					// num counts pattern bytes matched so far; on a mismatch it drops to the
					// longest matched prefix that is also a suffix until a byte matches or num
					// reaches 0.
					while (num > 0 && pattern[num] != data[i])
					{
						num = array[num - 1];
					}
					if (pattern[num] == data[i])
					{
						num++;
					}
					// For data "ababc" and pattern "abc", num becomes 1, 2, falls to 0 and rises
					// to 1 at i = 2, then reaches 2 and 3 at i = 4, returning 4 - 3 + 1 = 2.
					if (num == pattern.Length)
					{
						result = i - pattern.Length + 1;
						return result;
					}
				}
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// True when aBuffer begins with every byte of aBomRef.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 209, 98, 107, 99, 109, 135 })]
		private static bool checkBOM(byte[] aBuffer, byte[] aBomRef)
		{
			// A buffer shorter than the mark cannot carry it, and this early return keeps the
			// comparison loop inside both arrays.
			if (aBuffer.Length < aBomRef.Length)
			{
				return false;
			}
			int num = global::System.Math.Min(aBuffer.Length, aBomRef.Length);
			int i;
			for (i = 0; i < num; i++)
			{
				if (aBuffer[i] != aBomRef[i])
				{
					break;
				}
			}
			return i == num;
		}

		/// <summary>
		/// Validates a hexa buffer string in four steps: not null, length a multiple of 4, starts
		/// with ".x", and every character allowed; in throwing mode each failure raises
		/// IllegalArgumentException through throwBadHexaBufferBytes, otherwise it returns false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
	158,
	99,
	161,
	67,
	132,
	100,
	141,
	163,
	148,
	100,
	159,
	18,
	163,
	142,
	100,
	141,
	195
})]
		private static bool testHexaBufferBytes(string aHexaBuffer, bool aThrowingException)
		{
			// throwBadHexaBufferBytes always throws, so in throwing mode a null string never
			// reaches the length check.
			if (aHexaBuffer == null)
			{
				if (aThrowingException)
				{
					global::com.lornetro.util.CBytesFacilities.throwBadHexaBufferBytes("The buffer is null.");
				}
				else
				{
					return false;
				}
			}
			int length = aHexaBuffer.Length;
			// Each byte takes exactly four characters, so ".xFF.x0A" with length 8 passes and
			// ".xF" with length 3 fails.
			int remainder = length % 4;
			if (remainder != 0)
			{
				if (aThrowingException)
				{
					global::com.lornetro.util.CBytesFacilities.throwBadHexaBufferBytes("The buffer length is [" + aHexaBuffer.Length + "]");
				}
				else
				{
					return false;
				}
			}
			// Only the first group's prefix is checked here; later characters are checked one by
			// one against HEXA_BUFFER_DIGITS.
			if (!aHexaBuffer.StartsWith(global::com.lornetro.util.CBytesFacilities.HEXA_PREFIX, global::System.StringComparison.Ordinal))
			{
				if (aThrowingException)
				{
					global::com.lornetro.util.CBytesFacilities.throwBadHexaBufferBytes("The buffer des not start with [.x].");
				}
				else
				{
					return false;
				}
			}
			return global::com.lornetro.util.CBytesFacilities.testCharsOfHexaBufferBytes(aHexaBuffer, aThrowingException);
		}

		/// <summary>
		/// Builds the prefix table for indexOf: entry j holds the length of the longest proper
		/// prefix of pattern[0..j] that is also its suffix; "abab" gives [0, 0, 1, 2].
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 204, 66, 105, 99, 168, 173, 137, 137, 133, 229, 52, 231, 78 })]
		private static int[] computeFailure(byte[] pattern)
		{
			int[] array = new int[pattern.Length];
			int i = 0;
			for (int j = 1; j < pattern.Length; j++)
			{
				// i is the length of the current border; on a mismatch it drops to the border of
				// that border until the bytes match or i is 0.
				while (i > 0 && pattern[i] != pattern[j])
				{
					i = array[i - 1];
				}
				if (pattern[i] == pattern[j])
				{
					i++;
				}
				array[j] = i;
			}
			return array;
		}

		/// <summary>
		/// Writes aValue big-endian into four bytes at aPos and returns aPos + 4; throws
		/// IllegalArgumentException with the "not enough large" message when fewer than four bytes
		/// remain.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 45, 66, 108, 187, 135, 17, 199 })]
		public static int appendIntInBuffer(byte[] aBuffer, int aPos, int aValue)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_INT)
			{
				throw new global::java.lang.IllegalArgumentException(global::com.lornetro.util.CBytesFacilities.builNotEnoughLargeMess(global::com.lornetro.util.CBytesFacilities.LEN_OF_INT, "int"));
			}
			for (int i = 3; i >= 0; i--)
			{
				// i runs from 3 down to 0, so aPos gets the top byte; the unsigned shift and byte
				// cast keep the wanted eight bits, so 0x01020304 is stored as 01 02 03 04.
				aBuffer[aPos + 3 - i] = (byte)((uint)aValue >> 8 * i);
			}
			return aPos + global::com.lornetro.util.CBytesFacilities.LEN_OF_INT;
		}

		/// <summary>
		/// Writes aValue big-endian into eight bytes at aPos and returns aPos + 8, failing with
		/// IllegalArgumentException when fewer than eight bytes remain.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 40, 130, 108, 187, 135, 18, 199 })]
		public static int appendLongInBuffer(byte[] aBuffer, int aPos, long aValue)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG)
			{
				throw new global::java.lang.IllegalArgumentException(global::com.lornetro.util.CBytesFacilities.builNotEnoughLargeMess(global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG, "long"));
			}
			for (int i = 7; i >= 0; i--)
			{
				aBuffer[aPos + 7 - i] = (byte)((ulong)aValue >> 8 * i);
			}
			return aPos + global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG;
		}

		/// <summary>
		/// Int form of unsignedByteToLong: gives 0 to 255, so 0x80 yields 128 + 0 = 128.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 86, 65, 68 })]
		public static int unsignedByteToInt(byte b)
		{
			int num = (sbyte)b;
			return (num & 128) + (num & 127);
		}

		/// <summary>
		/// Returns the length of the byte-order mark at the start of aBuffer, or 0 when none of the
		/// five known marks matches.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 185, 98, 110, 104, 110, 104, 110, 104, 110, 104, 110, 168 })]
		public static int getBomLength(byte[] aBuffer)
		{
			int result;
			if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_8))
			{
				result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_8.Length;
			}
			else
			{
				if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_16BE))
				{
					result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_16BE.Length;
				}
				else
				{
					// The UTF-32LE mark begins with the UTF-16LE mark, so this exclusion makes a
					// buffer starting FF FE 00 00 fall through to the UTF-32LE test and return 4
					// instead of 2.
					if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_16LE) && !global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE))
					{
						result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_16LE.Length;
					}
					else
					{
						if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32BE))
						{
							result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_32BE.Length;
						}
						else
						{
							if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE))
							{
								result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE.Length;
							}
							else
							{
								result = 0;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes the low 16 bits of aValue big-endian at aPos and returns aPos + 2.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.ArrayIndexOutOfBoundsException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 28, 98, 108, 177, 110, 142 })]
		public static int appendShortInBuffer(byte[] aBuffer, int aPos, int aValue)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 2 bytes");
			}
			// The high byte goes first, so 0x1234 is stored as 12 34; bits above 16 are dropped.
			aBuffer[aPos] = (byte)((uint)aValue >> 8 & 255u);
			aBuffer[aPos + 1] = (byte)(aValue & 255);
			return aPos + global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT;
		}

		/// <summary>
		/// Parses a string of ".xHH" groups into bytes after full validation in throwing mode;
		/// ".x0A.xFF" gives {10, 255}.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 159, 66, 137, 138, 200, 99, 99, 136, 110, 102, 169, 211, 255, 9, 69, 227, 61, 131, 159, 52, 100, 170 })]
		public static byte[] hexaBufferToBytes(string aHexaBuffer)
		{
			global::com.lornetro.util.CBytesFacilities.testHexaBufferBytes(aHexaBuffer, true);
			// Validation guarantees a length that is a multiple of 4, so each group is assumed to
			// be four characters and this is the byte count.
			int byteCount = aHexaBuffer.Length / 4;
			byte[] array = new byte[byteCount];
			int groupStart = 0;
			for (int i = 0; i < byteCount; i++)
			{
				// The next group starts at the next '.' after the current one; the last group runs
				// to the end of the string.
				int groupEnd = aHexaBuffer.IndexOf('.', groupStart + 1);
				if (groupEnd == -1)
				{
					groupEnd = aHexaBuffer.Length;
				}
				// Skips the two prefix characters and takes the digits up to the next group; for
				// ".x0A.xFF" the first group spans 0 to 4, giving "0A", then 4 to 8, giving "FF".
				string text = aHexaBuffer.Substring(groupStart + 2, groupEnd - (groupStart + 2)).ToLowerInvariant();
				try
				{
					// The parsed value is masked to eight bits before the cast, so "FF" becomes
					// the byte 0xFF.
					array[i] = (byte)(global::java.lang.Integer.parseInt(text, 16) & 255);
				}
				catch (global::System.Exception)
				{
					// Any parse failure becomes IllegalArgumentException naming the digits, their
					// offset and the whole input.
					throw new global::java.lang.IllegalArgumentException("Can't parse hexa value [" + text + "] localized at offset [" + (groupStart + 2) + "] in hexaBuffer [" + aHexaBuffer + "]");
				}
				groupStart = groupEnd;
			}
			return array;
		}

		/// <summary>
		/// True when aBuffer begins with all bytes of aPrefix; a null argument or a buffer shorter
		/// than the prefix gives false, and an empty prefix gives true.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 116, 162, 141, 163, 100, 99, 133, 137, 131, 167 })]
		public static bool startWith(byte[] aBuffer, byte[] aPrefix)
		{
			bool result;
			if (aBuffer == null || aPrefix == null || aBuffer.Length < aPrefix.Length)
			{
				result = false;
			}
			else
			{
				int num = aPrefix.Length;
				for (int i = 0; i < num; i++)
				{
					if (aBuffer[i] != aPrefix[i])
					{
						result = false;
						return result;
					}
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Always throws IllegalArgumentException, with a fixed explanation followed by aMess when
		/// aMess is non-empty; it never returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 90, 130, 103, 141, 152 })]
		private static void throwBadHexaBufferBytes(string aMess)
		{
			string text = "Hexa string length should be at least a multiple of 4 characters like \".xFF.x0A\";";
			if (aMess != null && aMess.Length > 0)
			{
				text += aMess;
			}
			throw new global::java.lang.IllegalArgumentException(text);
		}

		/// <summary>
		/// Checks every character against HEXA_BUFFER_DIGITS and reports the first disallowed one
		/// with its offset in throwing mode.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 106, 129, 67, 136, 99, 136, 105, 143, 100, 159, 49, 163, 138 })]
		private static bool testCharsOfHexaBufferBytes(string aHexaBuffer, bool aThrowingException)
		{
			int length = aHexaBuffer.Length;
			for (int i = 0; i < length; i++)
			{
				int ch = aHexaBuffer[i];
				if (global::com.lornetro.util.CBytesFacilities.HEXA_BUFFER_DIGITS.IndexOf((char)ch) < 0)
				{
					if (aThrowingException)
					{
						global::com.lornetro.util.CBytesFacilities.throwBadHexaBufferBytes(new global::java.lang.StringBuilder().append("At the offset [").append(i).append("], the buffer contains the char [").append((char)ch).append("]  which is not a valid character (").append(global::com.lornetro.util.CBytesFacilities.HEXA_PREFIX).append(").").toString());
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Present only so the type can be instantiated; every member is static.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable((ushort)57)]
		public CBytesFacilities()
		{
		}

		/// <summary>
		/// Same output as addByte2HexaInSB: appends ".x" and the two uppercase hex digits of the
		/// byte and returns aSB.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 78, 65, 68, 106, 106, 119, 114 })]
		public static global::java.lang.StringBuilder addByte2HexaInCSB(global::java.lang.StringBuilder aSB, byte mybyte)
		{
			int num = (sbyte)mybyte;
			aSB.append('.');
			aSB.append('x');
			char[] hEXA_DIGITS = global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS;
			aSB.append(hEXA_DIGITS[(240 & num) >> 4]);
			aSB.append(global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS[15 & num]);
			return aSB;
		}

		/// <summary>
		/// Copies all of aInfo to aBuffer at aPos and returns aPos + aInfo.Length, without a
		/// separate room check of its own.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.ArrayIndexOutOfBoundsException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 65, 130, 100, 107 })]
		public static int appendBytesInBuffer(byte[] aBuffer, int aPos, byte[] aInfo)
		{
			int num = aInfo.Length;
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aInfo, 0, aBuffer, aPos, num);
			return aPos + num;
		}

		/// <summary>
		/// Writes the low eight bits of aValue at aPos and returns aPos + 1, with a message built
		/// from LEN_OF_BYTE when aPos is past the end.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 61, 130, 108, 191, 21, 140 })]
		public static int appendBytetInBuffer(byte[] aBuffer, int aPos, int aValue)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE)
			{
				throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("Byte array should contain at least ").append(global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE).append(" bytes").toString());
			}
			aBuffer[aPos] = (byte)(aValue & 255);
			return aPos + global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE;
		}

		/// <summary>
		/// Appends the whole of aAddedBuffer; the same rule applies that the returned array,
		/// possibly new, must replace aDestBuffer.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.ArrayIndexOutOfBoundsException" }), global::IKVM.Attributes.LineNumberTable((ushort)345)]
		public static byte[] appendInExpendableBuffer(byte[] aDestBuffer, int aDestPos, byte[] aAddedBuffer)
		{
			return global::com.lornetro.util.CBytesFacilities.appendInExpendableBuffer(aDestBuffer, aDestPos, aAddedBuffer, 0, aAddedBuffer.Length);
		}

		/// <summary>
		/// Writes aNb copies of aValue starting at aPos and returns the position just after the
		/// last one; aNb of 0 or less writes nothing and returns aPos.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 34, 97, 68, 108, 145, 99, 133, 101, 102, 135 })]
		public static int appendNBytesInBuffer(byte[] aBuffer, int aPos, byte aValue, int aNb)
		{
			int num = (sbyte)aValue;
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 8 bytes");
			}
			for (int i = 0; i < aNb; i++)
			{
				aBuffer[aPos] = (byte)num;
				aPos++;
			}
			return aPos;
		}

		/// <summary>
		/// Hands the text to CBase64Decoder and returns the bytes it produces.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 23, 66, 136 })]
		public static byte[] base64BufferToBytes(string aBase64Buffer)
		{
			global::com.lornetro.util.encoder.CBase64Decoder cBase64Decoder = new global::com.lornetro.util.encoder.CBase64Decoder(aBase64Buffer);
			return cBase64Decoder.getBytes();
		}

		/// <summary>
		/// Returns the byte as 0 to 255 by masking the sign-extended value, so 0x80 gives 128.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 18, 129, 68 })]
		public static int byte2CodeASCII(byte mybyte)
		{
			int num = (sbyte)mybyte;
			return 255 & num;
		}

		/// <summary>
		/// Returns the four-character ".xHH" form of one byte, for example ".x0A" for 10.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 16, 161, 68 })]
		public static string byte2Hexa(byte mybyte)
		{
			int num = (sbyte)mybyte;
			return new string(global::com.lornetro.util.CBytesFacilities.byte2HexaInChars((byte)num));
		}

		/// <summary>
		/// Copies aLong bytes from aOffset into a new array so the encoder sees only that slice,
		/// then encodes it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 6, 130, 136, 139 })]
		public static string byteBufferBin2Base64(byte[] aBuffer, int aOffset, int aLong)
		{
			byte[] array = new byte[aLong];
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aBuffer, aOffset, array, 0, aLong);
			return global::com.lornetro.util.CBytesFacilities.byteBufferBin2Base64(array);
		}

		/// <summary>
		/// Renders aLong bytes from aOffset as consecutive ".d" groups, with the same overrun and
		/// index-exception handling as byteBufferBin2Hexa.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
	159,
	2,
	162,
	136,
	108,
	109,
	110,
	109,
	109,
	168,
	106,
	99,
	165,
	133,
	107,
	254,
	70,
	227,
	61,
	131,
	159,
	9
})]
		public static string byteBufferBin2Decimal(byte[] aBuffer, int aOffset, int aLong)
		{
			string result;
			if ((long)aLong > aBuffer.Length - aOffset)
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
				stringBuilder.append("byteBufferBin2Hexa : aLong < aBuffer.length - aOffset !");
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Buffer.length", aBuffer.Length);
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Offset", aOffset);
				global::com.lornetro.util.CStringFacilities.addInStringAttributs(stringBuilder, "Long", aLong);
				result = stringBuilder.toString();
			}
			else
			{
				// The capacity is only an initial size; the builder grows when the padded numbers
				// make the text longer.
				global::java.lang.StringBuilder decimalBuilder = new global::java.lang.StringBuilder(aLong * 4);
				int pos = aOffset;
				int end = aOffset + aLong;
				try
				{
					while (pos < end)
					{
						global::com.lornetro.util.CBytesFacilities.addByte2DecimalInSB(decimalBuilder, aBuffer[pos]);
						pos++;
					}
				}
				catch (global::System.Exception exception)
				{
					// As in byteBufferBin2Hexa, only an index-out-of-bounds failure is turned into
					// text and any other exception is rethrown.
					global::java.lang.ArrayIndexOutOfBoundsException e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ArrayIndexOutOfBoundsException>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					decimalBuilder.append(new global::java.lang.StringBuilder().append(" ArrayIndexOutOfBoundsException").append(e.getLocalizedMessage()).toString());
				}
				result = decimalBuilder.toString();
			}
			return result;
		}

		/// <summary>
		/// Decodes two bytes from aPos as a signed big-endian short; FF FE gives 254 + 65280 =
		/// 65534, which becomes -2 on the short cast.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 222, 130, 108, 177, 99, 139, 26, 199 })]
		public static short bytesToShort(byte[] aBuffer, int aPos)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 2 bytes");
			}
			int num = 0;
			for (int i = 0; i < global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT; i++)
			{
				num = (int)((short)(num + (global::com.lornetro.util.CBytesFacilities.unsignedByteToLong(aBuffer[aPos + 1 - i]) << (8 * i))));
			}
			return (short)num;
		}

		/// <summary>
		/// Decodes two bytes from aPos as an unsigned big-endian value from 0 to 65535; FF FE gives
		/// 65534.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 217, 98, 108, 177, 99, 139, 25, 199 })]
		public static int bytesToUnsignedShort(byte[] aBuffer, int aPos)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 2 bytes");
			}
			int num = 0;
			for (int i = 0; i < global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT; i++)
			{
				num = (int)(num + (global::com.lornetro.util.CBytesFacilities.unsignedByteToLong(aBuffer[aPos + 1 - i]) << (8 * i)));
			}
			return num;
		}

		/// <summary>
		/// Wraps one byte in a new one-element array.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 213, 161, 68, 104, 101 })]
		public static byte[] byteToBytes(byte aByte)
		{
			int num = (sbyte)aByte;
			return new byte[]
			{
				(byte)num
			};
		}

		/// <summary>
		/// Searches the whole of data; a null data array fails on reading its length.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable((ushort)804)]
		public static bool contains(byte[] data, byte[] pattern)
		{
			return global::com.lornetro.util.CBytesFacilities.contains(data, 0, data.Length, pattern);
		}

		/// <summary>
		/// Needs eight bytes of room from aPos but decodes only the four at aPos + 4 to aPos + 7 as
		/// an unsigned big-endian value; a block ending 00 00 01 00 gives 256.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 190, 130, 108, 145, 100, 139, 23, 199 })]
		public static long fourBytesToLong(byte[] aBuffer, int aPos)
		{
			if (aBuffer.Length - aPos < global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG)
			{
				throw new global::java.lang.IllegalArgumentException("Byte array should contain at least 8 bytes");
			}
			long num = 0L;
			for (int i = 0; i < global::com.lornetro.util.CBytesFacilities.LEN_OF_FOUR_LONG; i++)
			{
				// i runs to LEN_OF_FOUR_LONG, so the bytes read are aPos + 7 down to aPos + 4,
				// each shifted by 8 * i.
				num += global::com.lornetro.util.CBytesFacilities.unsignedByteToLong(aBuffer[aPos + 7 - i]) << (8 * i);
			}
			return num;
		}

		/// <summary>
		/// Returns the BOM length for an encoding name, or 0 when the name equals the JVM
		/// file.encoding property or names no known BOM.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 180, 130, 108, 118, 163, 110, 136, 110, 136, 110, 136, 110, 136, 110, 168 })]
		public static int getBomLength(string aEncoding)
		{
			string property = global::java.lang.System.getProperty("file.encoding");
			int result;
			// The property may be missing or empty, and in that case the match test is skipped and
			// the lookup by name decides.
			if (property != null && property.Length > 0 && property.Equals(aEncoding))
			{
				result = 0;
			}
			else
			{
				if ("UTF-8".Equals(aEncoding))
				{
					result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_8.Length;
				}
				else
				{
					if ("UTF-16BE".Equals(aEncoding))
					{
						result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_16BE.Length;
					}
					else
					{
						if ("UTF-16LE".Equals(aEncoding))
						{
							result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_16LE.Length;
						}
						else
						{
							if ("UTF-32BE".Equals(aEncoding))
							{
								result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_32BE.Length;
							}
							else
							{
								if ("UTF-32LE".Equals(aEncoding))
								{
									result = global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE.Length;
								}
								else
								{
									result = 0;
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the encoding named by the BOM at the start of aBuffer, falling back to the
		/// file.encoding property, which may be null, when no mark matches.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 171, 162, 108, 142, 137, 142, 137, 142, 137, 142, 137, 142, 135 })]
		public static string getEncoding(byte[] aBuffer)
		{
			// Preset to the platform default so a buffer without a BOM still yields a name.
			string encoding = global::java.lang.System.getProperty("file.encoding");
			if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_8))
			{
				encoding = "UTF-8";
			}
			else
			{
				if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_16BE))
				{
					encoding = "UTF-16BE";
				}
				else
				{
					if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_16LE) && !global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE))
					{
						encoding = "UTF-16LE";
					}
					else
					{
						if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32BE))
						{
							encoding = "UTF-32BE";
						}
						else
						{
							if (global::com.lornetro.util.CBytesFacilities.checkBOM(aBuffer, global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE))
							{
								encoding = "UTF-32LE";
							}
						}
					}
				}
			}
			return encoding;
		}

		/// <summary>
		/// Searches the whole of data; returns the first match index or -1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable((ushort)999)]
		public static int indexOf(byte[] data, byte[] pattern)
		{
			return global::com.lornetro.util.CBytesFacilities.indexOf(data, 0, data.Length, pattern);
		}

		/// <summary>
		/// Returns a one-byte array holding the low eight bits, so 300 gives 44.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 135, 162, 104, 108 })]
		public static byte[] intToOneByte(int aValue)
		{
			return new byte[]
			{
				(byte)(aValue & 255)
			};
		}

		/// <summary>
		/// Non-throwing validation: any failure yields false, including a null string.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable((ushort)1069)]
		public static bool isHexaBufferBytes(string aHexaBuffer)
		{
			return global::com.lornetro.util.CBytesFacilities.testHexaBufferBytes(aHexaBuffer, false);
		}

		/// <summary>
		/// Returns aBuffer[aPos] as 0 to 255 with no separate bounds check.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" }), global::IKVM.Attributes.LineNumberTable((ushort)1092)]
		public static int oneByteToInt(byte[] aBuffer, int aPos)
		{
			return global::com.lornetro.util.CBytesFacilities.unsignedByteToInt(aBuffer[aPos]);
		}

		/// <summary>
		/// Returns aBuffer without its leading byte-order mark, using getBomLength(byte[]) to size
		/// the cut.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 123, 98, 104, 133, 102, 104, 107, 132 })]
		public static byte[] removeBom(byte[] aBuffer)
		{
			int bomLength = global::com.lornetro.util.CBytesFacilities.getBomLength(aBuffer);
			if (bomLength > 0)
			{
				int num = aBuffer.Length - bomLength;
				byte[] array = new byte[num];
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aBuffer, bomLength, array, 0, num);
				// A new shorter array is returned when a mark is found; without one the same array
				// instance comes back, so callers must not assume a copy.
				aBuffer = array;
			}
			return aBuffer;
		}

		/// <summary>
		/// Allocates two bytes and writes the short big-endian, so -2 gives FF FE.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 119, 129, 67, 108, 106 })]
		public static byte[] shortToBytes(short aShort)
		{
			int aValue = (int)aShort;
			byte[] array = new byte[global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT];
			global::com.lornetro.util.CBytesFacilities.appendShortInBuffer(array, 0, aValue);
			return array;
		}

		/// <summary>
		/// Parses aHexaPrefix with hexaBufferToBytes, so a malformed prefix throws
		/// IllegalArgumentException instead of returning false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable((ushort)1157)]
		public static bool startWith(byte[] aBuffer, string aHexaPrefix)
		{
			return global::com.lornetro.util.CBytesFacilities.startWith(aBuffer, global::com.lornetro.util.CBytesFacilities.hexaBufferToBytes(aHexaPrefix));
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 130, 149, 149, 157, 157, 251, 160, 128, 255, 69, 74, 231, 69, 231, 69, 231, 69, 231, 69 })]
		static CBytesFacilities()
		{
			// BOM tables are filled here before any method reads them. getBomLength and
			// getEncoding test them in the order UTF-8, UTF-16BE, UTF-16LE, UTF-32BE, UTF-32LE,
			// and the first match wins, except that a UTF-32LE mark is not taken as UTF-16LE.
			global::com.lornetro.util.CBytesFacilities.BOM_UTF_16BE = new byte[] { 0xFE, 0xFF };
			global::com.lornetro.util.CBytesFacilities.BOM_UTF_16LE = new byte[] { 0xFF, 0xFE };
			global::com.lornetro.util.CBytesFacilities.BOM_UTF_32BE = new byte[] { 0x00, 0x00, 0xFE, 0xFF };
			global::com.lornetro.util.CBytesFacilities.BOM_UTF_32LE = new byte[] { 0xFF, 0xFE, 0x00, 0x00 };
			global::com.lornetro.util.CBytesFacilities.BOM_UTF_8 = new byte[] { 0xEF, 0xBB, 0xBF };
			global::com.lornetro.util.CBytesFacilities.HEXA_DIGITS = new char[]
			{
				'0',
				'1',
				'2',
				'3',
				'4',
				'5',
				'6',
				'7',
				'8',
				'9',
				'A',
				'B',
				'C',
				'D',
				'E',
				'F'
			};
			// The widths must be set here before any conversion runs, since an unassigned width of
			// 0 would make every bounds check pass and every loop do nothing.
			global::com.lornetro.util.CBytesFacilities.LEN_OF_BYTE = 1;
			global::com.lornetro.util.CBytesFacilities.LEN_OF_FOUR_LONG = 4;
			global::com.lornetro.util.CBytesFacilities.LEN_OF_INT = 4;
			global::com.lornetro.util.CBytesFacilities.LEN_OF_LONG = 8;
			global::com.lornetro.util.CBytesFacilities.LEN_OF_SHORT = 2;
		}
	}
}
