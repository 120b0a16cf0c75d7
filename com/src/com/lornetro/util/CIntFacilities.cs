/*
 * Converts ints to fixed-width uppercase hexadecimal text, and parses strings to ints with a
 * fallback value. Both hex forms emit the two-char prefix ".x" and then eight digits, from the
 * most significant nibble down, looked up in HEXA_DIGITS. cleandedStrToInt strips every non-digit
 * and then delegates to secureParseInt.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	public class CIntFacilities : java.lang.Object
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CIntFacilities()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			105,
			102,
			102,
			116,
			116,
			116,
			116,
			116,
			115,
			115,
			111
		})]
		public static char[] int2HexaInChars(int aValue)
		{
			// Fixed size of two prefix chars plus eight hex digits, so every int yields exactly
			// ten chars: 255 gives .x000000FF and -1 gives .xFFFFFFFF.
			char[] array = new char[10];
			array[0] = '.';
			array[1] = 'x';
			// For a negative value the right shift copies the sign bit into the upper bits, so the
			// trailing & 15 keeps the index in 0..15. The lower masks already exclude bit 31, so
			// their shifted results stay in range.
			int nibble7 = ((-268435456 & aValue) >> 28) & 15;
			array[2] = CIntFacilities.HEXA_DIGITS[nibble7];
			int nibble6 = (251658240 & aValue) >> 24;
			array[3] = CIntFacilities.HEXA_DIGITS[nibble6];
			int nibble5 = (15728640 & aValue) >> 20;
			array[4] = CIntFacilities.HEXA_DIGITS[nibble5];
			int nibble4 = (983040 & aValue) >> 16;
			array[5] = CIntFacilities.HEXA_DIGITS[nibble4];
			int nibble3 = (61440 & aValue) >> 12;
			array[6] = CIntFacilities.HEXA_DIGITS[nibble3];
			int nibble2 = (3840 & aValue) >> 8;
			array[7] = CIntFacilities.HEXA_DIGITS[nibble2];
			int nibble1 = (240 & aValue) >> 4;
			array[8] = CIntFacilities.HEXA_DIGITS[nibble1];
			int nibble0 = 15 & aValue;
			array[9] = CIntFacilities.HEXA_DIGITS[nibble0];
			return array;
		}

		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string int2HexaInString(int aValue)
		{
			// Capacity 16 covers the ten chars that int2HexaInSB appends.
			return CIntFacilities.int2HexaInSB(new java.lang.StringBuilder(16), aValue).toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			106,
			106,
			120,
			120,
			120,
			120,
			120,
			119,
			119,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.lang.StringBuilder int2HexaInSB(java.lang.StringBuilder aSB, int aValue)
		{
			// Appends to the caller's builder without clearing it, so existing content stays in
			// front. The same builder is returned for chaining.
			aSB.append('.');
			aSB.append('x');
			int nibble7 = ((-268435456 & aValue) >> 28) & 15;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble7]);
			int nibble6 = (251658240 & aValue) >> 24;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble6]);
			int nibble5 = (15728640 & aValue) >> 20;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble5]);
			int nibble4 = (983040 & aValue) >> 16;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble4]);
			int nibble3 = (61440 & aValue) >> 12;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble3]);
			int nibble2 = (3840 & aValue) >> 8;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble2]);
			int nibble1 = (240 & aValue) >> 4;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble1]);
			int nibble0 = 15 & aValue;
			aSB.append(CIntFacilities.HEXA_DIGITS[nibble0]);
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			66,
			159,
			3,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int secureParseInt(string aStr, int aDefaultVal)
		{
			int result;
			try
			{
				// parseInt throws NumberFormatException for null, empty, non-numeric or
				// out-of-range text such as 2147483648, and each of these returns aDefaultVal.
				result = java.lang.Integer.parseInt(aStr);
			}
			catch (Exception ex)
			{
				// Only throwables that map to java.lang.Exception are absorbed. Anything else,
				// such as a java.lang.Error, is rethrown unchanged.
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return aDefaultVal;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			98,
			99,
			135,
			104,
			133,
			136,
			99,
			133,
			106,
			138,
			138,
			135,
			174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int cleandedStrToInt(string aStr, int aDefaultVal)
		{
			// Null or empty input returns aDefaultVal without any parsing.
			int result = aDefaultVal;
			if (aStr != null)
			{
				int length = aStr.Length;
				if (length > 0)
				{
					java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(length);
					for (int i = 0; i < length; i++)
					{
						// Keeps only the characters Character.isDigit accepts, so signs, spaces
						// and separators vanish: "-1 234" becomes "1234" and the result is a
						// positive 1234.
						int ch = (int)aStr[i];
						if (java.lang.Character.isDigit((char)ch))
						{
							stringBuilder.append((char)ch);
						}
					}
					// If no digit survived, the empty string fails to parse and aDefaultVal is
					// returned. The same happens when the digit run exceeds the int range.
					result = CIntFacilities.secureParseInt(stringBuilder.toString(), aDefaultVal);
				}
			}
			return result;
		}

		[LineNumberTable(12)]
		static CIntFacilities()
		{
		}

		/// <summary>
		/// The index equals the nibble value, so digits above 9 come out uppercase.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static char[] HEXA_DIGITS = new char[]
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
	}
}
