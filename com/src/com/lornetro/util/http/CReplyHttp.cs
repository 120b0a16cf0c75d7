/*
 * Holds the outcome of one HTTP exchange. It is either a success with body bytes, content type and
 * encoding and timings, or a failure holding the exception. CConnHttp builds the success form
 * after reading the body and then sets encoding, type and total duration. It builds the failure
 * form from any caught exception. toStringDescr extends toMiniStringDescr with the optional header
 * fields.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util.reply;
using IKVM.Attributes;

namespace com.lornetro.util.http
{
	public class CReplyHttp : CReply
	{
		private string pContentEncoding;

		private string pContentType;

		private byte[] pData;

		private java.lang.Exception pException;

		private long pTotalDuration;

		private long pServerDuration;

		/// <summary>
		/// aOk is passed to the base class as 1 or 0, and a null message adds no entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 234, 9, 136, 200, 136, 137, 233,
			110
		})]
		public CReplyHttp(bool aOk, string aMessage, byte[] aData) : base(aOk ? 1 : 0)
		{
			// A successful read keeps the body; the status text goes in as an info message.
			pContentEncoding = null;
			pContentType = null;
			pData = aData;
			pException = null;
			pTotalDuration = 0L;
			pServerDuration = 0L;
			if (aMessage != null)
			{
				getMessages().addMessageInfo(aMessage);
			}
		}

		/// <summary>
		/// Failure form: the body stays null, so getDataLength returns 0 and hasData returns false.
		/// </summary>
		public CReplyHttp(java.lang.Exception e) : base(e)
		{
			pContentEncoding = null;
			pContentType = null;
			// The exception is handed to the base class and kept here, so hasException
			// returns true and getException returns it for this reply.
			pException = e;
			pTotalDuration = 0L;
			pServerDuration = 0L;
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 98, 104
		})]
		public virtual void setContentEncoding(string aContentEncoding)
		{
			pContentEncoding = aContentEncoding;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 98, 104
		})]
		public virtual void setContentType(string aContentType)
		{
			pContentType = aContentType;
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 98, 104
		})]
		public virtual void setTotalDuration(long aDuration)
		{
			pTotalDuration = aDuration;
		}

		[LineNumberTable(92)]
		public virtual int getDataLength()
		{
			return pData == null ? 0 : pData.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 101, 98, 108, 114, 114, 114
		})]
		public virtual string toMiniStringDescr()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(128);
			CStringFacilities.addInStringDescr(stringBuilder, "isOK", isOk());
			CStringFacilities.addInStringDescr(stringBuilder, "Duration", pTotalDuration);
			CStringFacilities.addInStringDescr(stringBuilder, "Content-length", getDataLength());
			return ((object)stringBuilder).ToString();
		}

		[LineNumberTable(76)]
		public virtual byte[] getData()
		{
			return pData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(84)]
		public virtual string getDataInString()
		{
			string result;
			if (pData != null)
			{
				// Decodes with the platform default charset, not with the reply's content encoding
				// or content type.
				result = java.lang.String.newhelper(pData);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[LineNumberTable(100)]
		public virtual java.lang.Exception getException()
		{
			return pException;
		}

		/// <summary>
		/// Stays 0 unless setServerDuration is called, since CConnHttp sets only the total
		/// duration.
		/// </summary>
		[LineNumberTable(109)]
		public virtual long getServerDuration()
		{
			return pServerDuration;
		}

		[LineNumberTable(117)]
		public virtual bool hasData()
		{
			// An empty body counts as no data, although getData still returns the empty array.
			return pData != null && pData.Length > 0;
		}

		[LineNumberTable(125)]
		public virtual bool hasException()
		{
			return pException != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 98, 104
		})]
		public virtual void setServerDuration(long aDuration)
		{
			pServerDuration = aDuration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 98, 98, 108, 110, 122, 122
		})]
		public override string toStringDescr()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(256);
			stringBuilder.append(this.toMiniStringDescr());
			// Content type and encoding are added only when set, so failure replies show just the
			// mini fields.
			if (pContentType != null)
			{
				CStringFacilities.addInStringDescr(stringBuilder, "Content-type", pContentType);
			}
			if (pContentEncoding != null)
			{
				CStringFacilities.addInStringDescr(stringBuilder, "ContentEncoding", pContentEncoding);
			}
			return ((object)stringBuilder).ToString();
		}
	}
}
