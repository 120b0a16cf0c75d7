using System;

namespace com.lornetro.util.encoder
{
	/// <summary>
	/// Base64 of byte arrays and of whole files (standard alphabet, with padding, no line breaks).
	/// </summary>
	public class CBase64 : java.lang.Object
	{
		public static string encodeBytes(byte[] aBytes)
		{
			return Convert.ToBase64String(aBytes);
		}

		public static string encodeFromFile(string aFilePath)
		{
			return Convert.ToBase64String(System.IO.File.ReadAllBytes(aFilePath));
		}

		/// <summary>
		/// White space in the text (line breaks of wrapped Base64) is ignored.
		/// </summary>
		public static byte[] decode(string aBase64)
		{
			return Convert.FromBase64String(aBase64);
		}
	}
}
