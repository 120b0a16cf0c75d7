namespace com.lornetro.x3.comm.protocol
{
	using StringBuilder = java.lang.StringBuilder;

	/// <summary>
	/// Hex dumps of segment streams: one line per 16 bytes, each line made of the optional prefix,
	/// the offset of its first byte, the bytes in hex and the bytes as printable characters ('.'
	/// for the others). A null stream gives an empty dump.
	/// </summary>
	public class CUtils
	{
		private const int BYTES_PER_LINE = 16;

		private static readonly char[] HEXA_DIGITS = "0123456789ABCDEF".ToCharArray();

		public static string byteStreamToHexString(byte[] aStream)
		{
			return byteStreamToHexString(null, aStream);
		}

		public static string byteStreamToHexString(string aPrefix, byte[] aStream)
		{
			int len = aStream == null ? 0 : aStream.Length;
			return addByteStreamToHexInSB(new StringBuilder(len * 5 + 16), aPrefix, aStream).toString();
		}

		public static StringBuilder addByteStreamToHexInSB(StringBuilder aSB, byte[] aStream)
		{
			return addByteStreamToHexInSB(aSB, null, aStream);
		}

		public static StringBuilder addByteStreamToHexInSB(StringBuilder aSB, string aPrefix, byte[] aStream)
		{
			if (aStream == null)
			{
				return aSB;
			}
			for (int lineStart = 0; lineStart < aStream.Length; lineStart += BYTES_PER_LINE)
			{
				if (lineStart > 0)
				{
					aSB.append('\n');
				}
				if (aPrefix != null)
				{
					aSB.append(aPrefix);
				}
				appendHexa(aSB, (lineStart >> 8) & 0xFF);
				appendHexa(aSB, lineStart & 0xFF);
				aSB.append(' ').append(' ');
				int lineEnd = System.Math.Min(lineStart + BYTES_PER_LINE, aStream.Length);
				for (int i = lineStart; i < lineStart + BYTES_PER_LINE; i++)
				{
					if (i < lineEnd)
					{
						appendHexa(aSB, aStream[i]);
					}
					else
					{
						aSB.append(' ').append(' ');
					}
					aSB.append(' ');
				}
				aSB.append(' ');
				for (int i = lineStart; i < lineEnd; i++)
				{
					int b = aStream[i];
					aSB.append(b >= 32 && b < 127 ? (char)b : '.');
				}
			}
			return aSB;
		}

		private static void appendHexa(StringBuilder aSB, int aByte)
		{
			aSB.append(HEXA_DIGITS[(aByte >> 4) & 0xF]);
			aSB.append(HEXA_DIGITS[aByte & 0xF]);
		}
	}
}
