/*
 * Base64-encodes a byte array or a file's contents once, at construction, and keeps the resulting
 * text. Callers read it with getString or append it to a file. All three constructors turn a null
 * argument into an empty string instead of encoding. The path overload of writeFile builds a File
 * and delegates to the File overload, which does the writing.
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
	public class CBase64Encoder : java.lang.Object
	{
		/// <summary>
		/// Encoded text. It is empty when the constructor argument was null.
		/// </summary>
		private string pBase64Str;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 66, 233, 58, 232, 71, 119 })]
		public CBase64Encoder(byte[] aByteArray)
			: base()
		{
			pBase64Str = null;
			if (aByteArray != null)
			{
				pBase64Str = CBase64.encodeBytes(aByteArray);
			}
			else
			{
				pBase64Str = "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 121, 66, 140, 143 })]
		public virtual void writeFile(string aFilePath)
		{
			if (pBase64Str != null && aFilePath != null)
			{
				writeFile(new File(aFilePath));
			}
		}

		[LineNumberTable(58)]
		public virtual string getString()
		{
			return pBase64Str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 125, 66, 140, 105, 114, 137 })]
		public virtual void writeFile(File aFile)
		{
			if (pBase64Str != null && aFile != null)
			{
				// Opens the file in append mode, so each call adds the text after any existing
				// content.
				FileOutputStream fileOutputStream = new FileOutputStream(aFile, true);
				// Converts the text with the platform default charset. Base64 output is ASCII, so
				// in ASCII-compatible charsets each character becomes one byte.
				fileOutputStream.write(java.lang.String.instancehelper_getBytes(pBase64Str));
				fileOutputStream.close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 66, 233, 50, 232, 79, 124 })]
		public CBase64Encoder(File aFile)
			: base()
		{
			pBase64Str = null;
			if (aFile != null)
			{
				// Passes the absolute path so that the same path-based encoding routine as the
				// string constructor reads the file.
				pBase64Str = CBase64.encodeFromFile(aFile.getAbsolutePath());
			}
			else
			{
				pBase64Str = "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 66, 233, 42, 232, 87, 119 })]
		public CBase64Encoder(string aFilePath)
			: base()
		{
			pBase64Str = null;
			if (aFilePath != null)
			{
				pBase64Str = CBase64.encodeFromFile(aFilePath);
			}
			else
			{
				pBase64Str = "";
			}
		}
	}
}
