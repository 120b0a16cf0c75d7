/*
 * Decodes a Base64 text once, at construction, into a byte array held for the object's life.
 * Callers then read the bytes or append them to a file, and the path overload of writeFile routes
 * through the File overload.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util.encoder;
using java.io;
using java.lang;

namespace com.lornetro.util.encoder
{
	public class CBase64Decoder : java.lang.Object
	{
		/// <summary>
		/// Decoded bytes. A null constructor argument leaves this as an empty array rather than
		/// null.
		/// </summary>
		private byte[] pByteArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 98, 233, 58, 232, 71, 120 })]
		public CBase64Decoder(string aAscii7bits)
			: base()
		{
			pByteArray = null;
			if (aAscii7bits != null)
			{
				pByteArray = CBase64.decode(aAscii7bits);
			}
			else
			{
				pByteArray = new byte[0];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 126, 98, 140, 143 })]
		public virtual void writeFile(string aFilePath)
		{
			if (pByteArray != null && aFilePath != null)
			{
				writeFile(new File(aFilePath));
			}
		}

		[LineNumberTable(39)]
		public virtual byte[] getBytes()
		{
			// Returns the held array itself, not a copy, so changes made by the caller alter what
			// writeFile later writes.
			return pByteArray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 130, 98, 140, 105, 109, 137 })]
		public virtual void writeFile(File aFile)
		{
			if (pByteArray != null && aFile != null)
			{
				// The true flag opens the file in append mode, so repeated calls add to existing
				// content instead of replacing it.
				FileOutputStream fileOutputStream = new FileOutputStream(aFile, true);
				fileOutputStream.write(pByteArray);
				fileOutputStream.close();
			}
		}
	}
}
