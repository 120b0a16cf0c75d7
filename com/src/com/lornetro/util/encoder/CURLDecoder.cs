/*
 * Copies the string char by char, replacing each percent sign and the two hex digits after it with
 * the char of that value.
 */
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.util.encoder
{
	public class CURLDecoder : Object
	{
		[LineNumberTable(7)]
		public CURLDecoder()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 130, 109, 99, 99, 104, 101, 106, 101,
			103, 117, 133, 106, 101, 99
		})]
		public static string decode(string aIn)
		{
			StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(aIn));
			int start = 0;
			int length = String.instancehelper_length(aIn);
			int next;
			for (int i = start; i < length; i = next)
			{
				int ch = String.instancehelper_charAt(aIn, i);
				next = i + 1;
				if (ch == 37)
				{
					// For "%41", "41" parses in base 16 to 65, giving 'A'. A short or non-hex
					// escape makes substring or parseInt throw.
					ch = (ushort)Integer.parseInt(String.instancehelper_substring(aIn, next, next + 2), 16);
					next += 2;
				}
				stringBuilder.append((char)ch);
			}
			return String.newhelper(stringBuilder);
		}
	}
}
