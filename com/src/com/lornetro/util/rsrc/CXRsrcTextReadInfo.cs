/*
 * Holds the result of decoding a byte buffer: the decoded string, the charset used and whether a
 * byte order mark was present. The public constructor resolves the requested encoding through
 * encoding2Charset and decodes the bytes with it. newInstanceFromString instead wraps an existing
 * string, tagged as UTF-8 and without a mark. Fields are set only during construction, which lets
 * isAscii cache its scan result for the life of the instance.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.rsrc
{
	public class CXRsrcTextReadInfo : java.lang.Object
	{
		/// <summary>
		/// The charset given to instances built by newInstanceFromString, and the one isUtf8
		/// compares against.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.nio.charset.Charset sCharsetUtf8 = java.nio.charset.Charset.forName("UTF-8");

		private java.nio.charset.Charset pCharset;

		private string pContent;

		private bool pHasBOM;

		/// <summary>
		/// Cache for isAscii: null until the first call, then the result of the one scan over
		/// pContent.
		/// </summary>
		private java.lang.Boolean pIsAscii;

		[LineNumberTable(38)]
		public virtual string getContent()
		{
			return this.pContent;
		}

		[LineNumberTable(new byte[] {159, 130, 66, 119, 115, 116, 109, 227, 61, 231, 70, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isAscii()
		{
			if ((object)this.pIsAscii != null)
			{
				return this.pIsAscii.booleanValue();
			}
			int length = java.lang.String.instancehelper_length(this.pContent);
			for (int i = 0; i < length; i++)
			{
				// Any UTF-16 char at or above 0x80 ends the scan with false; an empty string
				// counts as ASCII.
				if (java.lang.String.instancehelper_charAt(this.pContent, i) >= '\u0080')
				{
					this.pIsAscii = java.lang.Boolean.valueOf(false);
					return false;
				}
			}
			this.pIsAscii = java.lang.Boolean.valueOf(true);
			return true;
		}

		[LineNumberTable(43)]
		public virtual bool isUtf8()
		{
			return (object)this.pCharset != null && (object)this.pCharset == (object)CXRsrcTextReadInfo.sCharsetUtf8;
		}

		[LineNumberTable(71)]
		public virtual bool hasBOM()
		{
			return this.pHasBOM;
		}

		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getEncoding()
		{
			// Reports the charset's display name, which CXRsrcText keeps as its encoding and later
			// hands to getBytes when re-encoding.
			return this.pCharset.displayName();
		}

		[LineNumberTable(new byte[] {159, 137, 129, 67, 233, 53, 104, 104, 104, 232, 73, 104, 143, 125})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcTextReadInfo(byte[] aContent, string aEncoding, bool aHasBOM, java.nio.charset.Charset aDefCharset)
		{
			this.pCharset = null;
			this.pContent = null;
			this.pHasBOM = false;
			this.pIsAscii = null;
			this.pHasBOM = aHasBOM;
			this.pCharset = encoding2Charset(aEncoding, aDefCharset);
			// The charset is resolved first because decoding uses it; a null aContent skips
			// decoding and leaves empty text while still recording the resolved charset.
			this.pContent = ((aContent != null) ? java.lang.String.newhelper(aContent, this.pCharset) : "");
		}

		[LineNumberTable(new byte[] {159, 121, 130, 107, 102, 105, 107, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.nio.charset.Charset encoding2Charset(string aEncoding, java.nio.charset.Charset aDefCharset)
		{
			// Fallback chain: a null aDefCharset becomes the platform default, and a null, blank
			// or unsupported aEncoding returns that fallback. For example, " utf-8 " is trimmed
			// and resolves to UTF-8, while an unknown name returns aDefCharset.
			if ((object)aDefCharset == null)
			{
				aDefCharset = java.nio.charset.Charset.defaultCharset();
			}
			if ((object)aEncoding == null)
			{
				return aDefCharset;
			}
			aEncoding = java.lang.String.instancehelper_trim(aEncoding);
			if (java.lang.String.instancehelper_isEmpty(aEncoding))
			{
				return aDefCharset;
			}
			if (!java.nio.charset.Charset.isSupported(aEncoding))
			{
				return aDefCharset;
			}
			return java.nio.charset.Charset.forName(aEncoding);
		}

		[LineNumberTable(new byte[] {159, 135, 130, 233, 45, 104, 104, 104, 232, 81, 104, 108, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CXRsrcTextReadInfo(string javaString)
		{
			this.pCharset = null;
			this.pContent = null;
			this.pHasBOM = false;
			this.pIsAscii = null;
			this.pHasBOM = false;
			this.pCharset = sCharsetUtf8;
			// A null string becomes empty, so getLength and isEmpty never see null content.
			this.pContent = (((object)javaString != null) ? javaString : "");
		}

		[LineNumberTable(new byte[] {159, 138, 130, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcTextReadInfo()
			: this(null, null, aHasBOM: false, null)
		{
		}

		[LineNumberTable(61)]
		public virtual java.nio.charset.Charset getCharset()
		{
			return this.pCharset;
		}

		[LineNumberTable(76)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength()
		{
			return java.lang.String.instancehelper_length(this.pContent);
		}

		[LineNumberTable(81)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			return java.lang.String.instancehelper_length(this.pContent) == 0;
		}

		[LineNumberTable(97)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXRsrcTextReadInfo newInstanceFromString(string javaString)
		{
			return new CXRsrcTextReadInfo(javaString);
		}
	}
}
