/*
 * Reads a whole byte stream, from an InputStream, a file or a URL connection, and decodes it as
 * text. Every reader gathers the bytes into a CXRsrcByteArray and hands it to determineEncoding.
 * That method picks the encoding from a leading byte order mark, then from a UTF-8 check of the
 * bytes, then from an encoding hint supplied by the caller, and finally from DEF_WINCHARSET. The
 * result is a CXRsrcTextReadInfo holding the decoded string, its charset and whether a mark was
 * found.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.rsrc
{
	public class CXRsrcTextUnicodeReader : java.lang.Object
	{
		private const int READ_BUF_SIZE = 32768;

		/// <summary>
		/// Windows-1252 when the runtime supports it, otherwise ISO-8859-1; this is the last
		/// fallback in determineEncoding when no mark, UTF-8 check or hint applies.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string DEF_WINCHARSET = ((!java.nio.charset.Charset.isSupported("Windows-1252")) ? "ISO-8859-1" : "Windows-1252");

		[LineNumberTable(new byte[] {159, 119, 98, 100, 137, 103, 108, 131, 111, 105, 100, 137, 100})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static CXRsrcTextReadInfo readAll(java.io.InputStream aInputStream, string aUrlCnxEncoding, java.nio.charset.Charset aDefCharset)
		{
			// A null stream yields empty content with the platform default charset and no mark.
			if ((object)aInputStream == null)
			{
				return new CXRsrcTextReadInfo();
			}
			CXRsrcByteArray byteArray = new CXRsrcByteArray();
			byte[] chunk = new byte[READ_BUF_SIZE];
			bool more;
			do
			{
				int count = aInputStream.read(chunk, 0, READ_BUF_SIZE);
				// Stops when read returns -1 at end of stream and also on a zero count. Only the
				// count bytes actually read are appended from the reused chunk.
				more = count > 0;
				if (more)
				{
					byteArray.add(chunk, count);
				}
			}
			while (more);
			return determineEncoding(byteArray, aUrlCnxEncoding, aDefCharset);
		}

		[LineNumberTable(134)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static string readAllFile(string path, string aDefCharset)
		{
			return readAllFile(new java.io.File(path), aDefCharset);
		}

		[LineNumberTable(new byte[] {159, 111, 162, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static string readAllFile(java.io.File f, string aDefCharset)
		{
			java.io.InputStream inputStream = new java.io.FileInputStream(f);
			try
			{
				// The string argument goes in as the encoding hint, used only when the bytes carry
				// no mark and fail the UTF-8 check. The platform default then serves as fallback
				// for unsupported names.
				CXRsrcTextReadInfo readInfo = readAll(inputStream, aDefCharset, (java.nio.charset.Charset)null);
				return readInfo.getContent();
			}
			finally
			{
				inputStream.close();
			}
		}

		[LineNumberTable(new byte[] {159, 114, 66, 131, 104, 220, 100, 135, 231, 61, 100, 231, 59, 101, 99, 137, 100, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static CXRsrcTextReadInfo readAll(java.net.URLConnection aUrlConnection, java.nio.charset.Charset aDefCharset)
		{
			java.io.InputStream inputStream = null;
			try
			{
				inputStream = aUrlConnection.getInputStream();
				// The hint is the charset parameter of the connection's Content-Type header. The
				// stream is closed in the finally block even when decoding throws, and stays null
				// if getInputStream itself fails.
				return readAll(inputStream, charsetOf(aUrlConnection.getContentType()), aDefCharset);
			}
			finally
			{
				if ((object)inputStream != null)
				{
					inputStream.close();
				}
			}
		}

		private static string charsetOf(string aContentType)
		{
			if ((object)aContentType == null)
			{
				return null;
			}
			// The first segment is the media type and is skipped. For text/html; charset="utf-8"
			// the second segment trims to charset="utf-8", Substring(8) drops the eight chars of
			// charset=, and the quotes are removed, giving utf-8. No charset parameter returns
			// null.
			string[] parts = aContentType.Split(';');
			for (int i = 1; i < parts.Length; i++)
			{
				string part = parts[i].Trim();
				if (part.StartsWith("charset=", StringComparison.OrdinalIgnoreCase))
				{
					return part.Substring(8).Trim().Trim('"');
				}
			}
			return null;
		}

		[LineNumberTable(new byte[] {159, 137, 162, 109, 131, 99, 110, 135})]
		private static bool checkBOM(byte[] aBom, byte[] aBomRef)
		{
			// Only a prefix match is needed: aBom may be longer than aBomRef, and the loop counts
			// matching bytes until the first difference.
			if (aBom == null || aBomRef == null || aBom.Length < aBomRef.Length)
			{
				return false;
			}
			int index = 0;
			while (index < aBomRef.Length && (sbyte)aBom[index] == (sbyte)aBomRef[index])
			{
				index++;
			}
			return index == aBomRef.Length;
		}

		[LineNumberTable(new byte[] {159, 132, 66, 100, 137, 99, 99, 109, 142, 115, 108, 115, 105, 115, 105, 115, 105, 115, 135, 137, 140, 135, 100, 132, 156, 145, 247, 69, 187, 115, 47})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXRsrcTextReadInfo determineEncoding(CXRsrcByteArray aBuffer, string aUrlCnxEncoding, java.nio.charset.Charset aDefCharset)
		{
			if ((object)aBuffer == null)
			{
				return new CXRsrcTextReadInfo();
			}
			EXUnicodeEncoding encoding = null;
			bool hasBom = false;
			// Mark detection runs only on buffers longer than four bytes and reads just the first
			// four. Input of four bytes or fewer goes straight to the UTF-8 check and the hints.
			if (aBuffer.getSize() > 4)
			{
				byte[] head = aBuffer.copyTo(new byte[4]);
				if (checkBOM(head, EXUnicodeEncoding.pz.getBom()))
				{
					encoding = EXUnicodeEncoding.pz;
				}
				else if (checkBOM(head, EXUnicodeEncoding.qc.getBom()))
				{
					// UTF-32LE before UTF-16LE: its mark starts with the UTF-16LE one.
					encoding = EXUnicodeEncoding.qc;
				}
				else if (checkBOM(head, EXUnicodeEncoding.qa.getBom()))
				{
					encoding = EXUnicodeEncoding.qa;
				}
				else if (checkBOM(head, EXUnicodeEncoding.qb.getBom()))
				{
					encoding = EXUnicodeEncoding.qb;
				}
				else if (checkBOM(head, EXUnicodeEncoding.qd.getBom()))
				{
					encoding = EXUnicodeEncoding.qd;
				}
				hasBom = (object)encoding != null;
			}
			// The UTF-8 check applies only when no mark was found; it picks the encoding but
			// hasBom stays false.
			if (!hasBom && aBuffer.checkUTF_8())
			{
				encoding = EXUnicodeEncoding.qd;
			}
			if (!hasBom)
			{
				if ((object)encoding != null)
				{
					return new CXRsrcTextReadInfo(aBuffer.toArray(), encoding.getEncoding(), aHasBOM: false, aDefCharset);
				}
				// A blank hint counts as absent. A non-blank but unsupported name falls back to
				// aDefCharset inside encoding2Charset, not to DEF_WINCHARSET.
				if ((object)aUrlCnxEncoding != null && !java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(aUrlCnxEncoding)))
				{
					return new CXRsrcTextReadInfo(aBuffer.toArray(), aUrlCnxEncoding, aHasBOM: false, aDefCharset);
				}
				return new CXRsrcTextReadInfo(aBuffer.toArray(), DEF_WINCHARSET, aHasBOM: false, aDefCharset);
			}
			// With a mark, the mark length is passed to toArray and the content is flagged as
			// having a mark, which CXRsrcText later reports through hasBOM.
			return new CXRsrcTextReadInfo(aBuffer.toArray(encoding.getBomLen()), encoding.getEncoding(), aHasBOM: true, aDefCharset);
		}

		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcTextUnicodeReader()
		{
		}
	}
}
