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
			// Capacity is the input length because decoding never lengthens the text.
			StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(aIn));
			int num = 0;
			int num3 = String.instancehelper_length(aIn);
			int num4;
			for (int i = num; i < num3; i = num4)
			{
				int num5 = String.instancehelper_charAt(aIn, i);
				num4 = i + 1;
				if (num5 == 37)
				{
					// Reads exactly two hex digits as one code unit, so "%41" becomes 'A'. A '%'
					// with fewer than two characters after it makes substring throw; non-hex
					// digits make parseInt throw.
					num5 = (ushort)Integer.parseInt(String.instancehelper_substring(aIn, num4, num4 + 2), 16);
					num4 += 2;
				}
				stringBuilder.append((char)num5);
			}
			return String.newhelper(stringBuilder);
		}
	}
}
