/*
 * Holds the pieces of an HTTP request: a method, a MIME type and a string body. A new request is
 * GET by default or uses the method given to the constructor. Setting a body through either
 * setBuffer overload switches the method to POST, and the one-argument overload uses "text/plain".
 * hasBuffer treats a null or empty body as no body, and getLength, getBytesBuffer and
 * getStringBuilder rely on it to return 0 or null in that case. toStringDescr, and ToString
 * through it, describe the method, MIME type and length.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util.http
{
	public class CRequestHttp : object
	{
		[LineNumberTable(new byte[]
		{
			159,
			137,
			130,
			233,
			59,
			104,
			232,
			69,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CRequestHttp(string aMethod)
		{
			// MIME type and body stay null until setBuffer is called, so getMimeType returns null
			// for a request built without a body.
			this.pMimeType = null;
			this.pBuffer = null;
			this.pMethod = aMethod;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBuffer(string aBuffer)
		{
			this.setBuffer("text/plain", aBuffer);
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			108,
			104,
			104
		})]
		public virtual void setBuffer(string aMimeType, string aBuffer)
		{
			// The method is forced to POST whatever the constructor received, so new
			// CRequestHttp("PUT") followed by setBuffer ends up as "POST".
			this.pMethod = "POST";
			this.pMimeType = aMimeType;
			this.pBuffer = aBuffer;
		}

		[LineNumberTable(new byte[]
		{
			159,
			119,
			162,
			105,
			114,
			114,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder(100);
			CStringFacilities.addInStringDescr(stringBuilder, "Method", this.getMethod());
			CStringFacilities.addInStringDescr(stringBuilder, "MimeType", this.getMimeType());
			CStringFacilities.addInStringDescr(stringBuilder, "Length", this.getLength());
			return stringBuilder.toString();
		}

		[LineNumberTable(41)]
		public virtual string getMethod()
		{
			return this.pMethod;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(63)]
		public virtual bool hasBuffer()
		{
			// An empty string counts as no body, exactly like null.
			return this.pBuffer != null && this.pBuffer.Length > 0;
		}

		[LineNumberTable(46)]
		public virtual string getMimeType()
		{
			return this.pMimeType;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			105,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength()
		{
			// This counts UTF-16 characters, not encoded bytes, so for non-ASCII text it can
			// differ from the length of getBytesBuffer's array.
			return (!this.hasBuffer()) ? 0 : this.pBuffer.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			66,
			105,
			143
		})]
		public virtual byte[] getBytesBuffer()
		{
			// The body is encoded with Java's platform default charset, and an empty body gives
			// null rather than an empty array.
			return (!this.hasBuffer()) ? null : java.lang.String.instancehelper_getBytes(this.pBuffer);
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CRequestHttp() : this("GET")
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			105,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getStringBuilder()
		{
			// Returns the stored body string itself, or null when it is null or empty.
			return (!this.hasBuffer()) ? null : this.pBuffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(87)]
		[Obsolete]
		public override string ToString()
		{
			return this.toStringDescr();
		}

		public const string METHOD_GET = "GET";

		public const string METHOD_POST = "POST";

		public const string METHOD_PUT = "PUT";

		private string pMethod;

		private string pMimeType;

		private string pBuffer;
	}
}
