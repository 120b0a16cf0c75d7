/*
 * Converts between chars and int codes with an 8-bit range check and plain or offset casts to
 * char, and holds shared byte-length values for UTF-16.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;

namespace com.lornetro.util
{
	[Implements(new string[]
	{

	})]
	public class CCharFacilities : Object
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CCharFacilities()
		{
			
		}


		static CCharFacilities()
		{
			// Two bytes per UTF-16 code unit; byte order does not change the size, so the big- and
			// little-endian values share it.
			CCharFacilities.LEN_OF_CHAR_UTF16 = 2;
			CCharFacilities.LEN_OF_CHAR_UTF16BE = CCharFacilities.LEN_OF_CHAR_UTF16;
			CCharFacilities.LEN_OF_CHAR_UTF16LE = CCharFacilities.LEN_OF_CHAR_UTF16;
		}

		public static int LEN_OF_CHAR_UTF16;

		public static int LEN_OF_CHAR_UTF16BE;

		public static int LEN_OF_CHAR_UTF16LE;

		[LineNumberTable(new byte[]
		{
			159,
			137,
			161,
			67,
			99,
			105,
			131
		})]
		public static int char2CodeASCII(char aChar)
		{
			int code = (int)aChar;
			// Codes above 255 give -1, e.g. 233 stays 233 but 8364 gives -1.
			if (code > 255)
			{
				return -1;
			}
			return 255 & code;
		}

		[LineNumberTable(35)]
		public static char int2Char(int aInt)
		{
			return (char)aInt;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			65,
			67
		})]
		public static char int2Char(char aStartChar, int aInt)
		{
			int startCode = (int)aStartChar;
			// Adds the offset to the start code, e.g. 'A' and 2 give 'C'.
			return (char)(startCode + aInt);
		}
	}
}
