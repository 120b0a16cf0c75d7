/*
 * Wraps decoded text as a resource, passing the string to the base class as its content and taking
 * the string and encoding from a CXRsrcTextReadInfo or from another CXRsrcText. The encoding, byte
 * order mark flag and content type are set only by the constructors. As a result, getByteContent
 * re-encodes the stored string with the encoding it was read with. descrToBuilder adds the length,
 * encoding and mark flag to the base description.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.rsrc
{
	[Signature("Lcom/lornetro/util/rsrc/CXRsrc<Ljava/lang/String;>;")]
	public class CXRsrcText : CXRsrc
	{
		private bool pHasBOM;

		private string pEncoding;

		private string pContentType;

		/// <summary>
		/// A null aContent gives empty content, no mark and the platform default encoding. The
		/// content type is set only when the path carries a MIME type, joined to the encoding by a
		/// bare semicolon, so text/plain with UTF-8 yields text/plain;UTF-8; otherwise it stays
		/// null.
		/// </summary>
		[LineNumberTable(new byte[] {159, 134, 98, 251, 41, 104, 104, 232, 86, 109, 147, 121, 108, 114, 159, 3})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcText(CXRsrcUriPath aPath, CXRsrcTextReadInfo aContent, long aTimeStampSyst)
			: base(aPath, (object)((object)aContent != null ? aContent.getContent() : ""), aTimeStampSyst)
		{
			this.pHasBOM = false;
			this.pEncoding = null;
			this.pContentType = null;
			this.pHasBOM = (object)aContent != null && aContent.hasBOM();
			this.pEncoding = ((object)aContent != null ? aContent.getEncoding() : null);
			if ((object)this.pEncoding == null)
			{
				this.pEncoding = java.nio.charset.Charset.defaultCharset().name();
			}
			if ((object)aPath != null && aPath.hasMimeType())
			{
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(aPath.getMimeType().getIdentifier());
				this.pContentType = stringBuilder.append(";").append(this.pEncoding).toString();
			}
		}

		[LineNumberTable(new byte[] {159, 122, 66, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getLength()
		{
			string content = (string)base.getContent();
			// Counts the UTF-16 chars of the string, not encoded bytes, so isEmpty and the Length
			// property use this count; null content counts as 0.
			return ((object)content != null) ? java.lang.String.instancehelper_length(content) : 0;
		}

		[LineNumberTable(70)]
		public virtual string getEncoding()
		{
			return this.pEncoding;
		}

		[LineNumberTable(new byte[] {159, 138, 130, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcText(CXRsrcUriPath aPath, CXRsrcTextReadInfo aContent)
			: this(aPath, aContent, 0L)
		{
		}

		/// <summary>
		/// Builds a copy with new text: path, timestamp, encoding, content type and mark flag come
		/// from aRsrc. A null aNewContent becomes empty, and a null aRsrc leaves a null path,
		/// timestamp 0 and null encoding and content type.
		/// </summary>
		[LineNumberTable(new byte[] {159, 137, 162, byte.MaxValue, 14, 51, 104, 104, 232, 76, 100, 109, 109, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXRsrcText(CXRsrcText aRsrc, string aNewContent)
			: base(((object)aRsrc != null) ? aRsrc.getPath() : null, (object)(((object)aNewContent != null) ? aNewContent : ""), ((object)aRsrc != null) ? aRsrc.getTimeStampSyst() : 0L)
		{
			this.pHasBOM = false;
			this.pEncoding = null;
			this.pContentType = null;
			if ((object)aRsrc != null)
			{
				this.pEncoding = aRsrc.pEncoding;
				this.pContentType = aRsrc.pContentType;
				this.pHasBOM = aRsrc.pHasBOM;
			}
		}

		[LineNumberTable(49)]
		public override string getContentType()
		{
			return this.pContentType;
		}

		[LineNumberTable(54)]
		public override bool isText()
		{
			return true;
		}

		[LineNumberTable(60)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.UnsupportedEncodingException" })]
		public override byte[] getByteContent()
		{
			// Throws UnsupportedEncodingException when the stored encoding name is unknown to the
			// runtime; the same name is reported by getEncoding.
			return (base.getContent() != null) ? java.lang.String.instancehelper_getBytes((string)base.getContent(), this.pEncoding) : null;
		}

		[LineNumberTable(65)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isEmpty()
		{
			return getLength() == 0;
		}

		[LineNumberTable(75)]
		public virtual bool hasBOM()
		{
			return this.pHasBOM;
		}

		[LineNumberTable(new byte[] {159, 120, 98, 105, 116, 115, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
		{
			java.lang.StringBuilder stringBuilder = base.descrToBuilder(aSB);
			CXDescrUtil.descrAddProp(stringBuilder, "Length", (long)getLength());
			CXDescrUtil.descrAddProp(stringBuilder, "Encoding", getEncoding());
			CXDescrUtil.descrAddProp(stringBuilder, "HasBOM", this.pHasBOM);
			return stringBuilder;
		}
	}
}
