/*
 * Models one binary request inside a communication sequence. Subclasses supply encoders for two
 * wire formats and the reply parser. This base class picks the encoder from the client's protocol
 * version and keeps the request's id, numeric status and result code. Status starts at 1 (new) and
 * changes only through the setters. Both statusToString methods turn those codes into labels for
 * tracing.
 */
namespace com.lornetro.x3.comm.util
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using global::java.lang;

	using ITracer = com.lornetro.tracecli.ITracer;
	using CStringFacilities = com.lornetro.util.CStringFacilities;

	public abstract class CCommRequestBin : Object
	{
		protected internal const int LEN_HEADER_140B = 3;
		public const string LIB_STATUS_COMPLETE = "COMPLETE";
		public const string LIB_STATUS_LOGICAL_ERROR = "LOGICAL_ERROR";
		public const string LIB_STATUS_NEW = "NEW";
		public const string LIB_STATUS_NOT_COMPLETE = "NOT_COMPLETE";
		public const string LIB_STATUS_RESEND = "COMPLETE";
		public const string LIB_STATUS_SENT = "SENT";
		public const int STATUS_COMPLETE = 6;
		public const int STATUS_LOGICAL_ERROR = 4;
		public const int STATUS_NEW = 1;
		public const int STATUS_NOT_COMPLETE = 3;
		public const int STATUS_RESEND = 5;
		public const int STATUS_SENT = 2;
		private int pId = 0;
		/// <summary>
		/// Number of replies expected for this request, with -1 as the value that reinitNumReply()
		/// restores.
		/// </summary>
		protected internal int pNumReply = -1;
		private int pResult;
		protected internal CSequence pSeq;
		private int pStatus = 1;
		protected internal ITracer pTracer;

		public abstract int readReply(byte[] aBuffer);

		public abstract byte[] buildBuffer140B();

		public abstract byte[] buildBuffer130();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string statusToString(int aStatus)
		{
			// Codes outside 1 to 6 reach the default branch, so a status of 9 prints as "unknown
			// status[9]".
			switch (aStatus)
			{
				case 1:
					return LIB_STATUS_NEW;

				case 2:
					return LIB_STATUS_SENT;

				case 3:
					return LIB_STATUS_NOT_COMPLETE;

				case 4:
					return LIB_STATUS_LOGICAL_ERROR;

				case 5:
					return "COMPLETE";

				case 6:
					return "COMPLETE";

				default:
					return new StringBuilder().append("unknown status[").append(aStatus).append("]").ToString();

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] buildBuffer()
		{
			// A client at version 140003 or higher gets the 140B layout, and any lower version,
			// such as 130000, gets the 130 layout. pSeq and its client must be set before this
			// call.
			if (pSeq.getCommClient().isVersionGreaterOrEqualThan(140003))
			{
				return buildBuffer140B();
			}
			else
			{
				return buildBuffer130();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getWaitedLength()
		{
			// This base version always throws CANT_READ and quotes the current pNumReply in the
			// message, for example "wrong NumReply=[-1]" before any reply count is set.
			string message = new StringBuilder().append("wrong NumReply=[").append(pNumReply).append("]").ToString();
			throw new CCommException(CCommException.CANT_READ, message);
		}

		public virtual void setSent()
		{
			pStatus = 2;
		}

		/// <summary>
		/// Status keeps its initial value of 1 and pNumReply stays at -1, so a new request reports
		/// itself as new with no expected reply count.
		/// </summary>
		public CCommRequestBin(ITracer aTracer, CSequence aSeq, int aId) : base()
		{
			pTracer = aTracer;
			pSeq = aSeq;
			pId = aId;
		}

		public virtual int getId()
		{
			return pId;
		}

		public virtual int getResult()
		{
			return pResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getResultInString()
		{
			return String.valueOf(pResult);
		}

		public virtual int getStatus()
		{
			return pStatus;
		}

		public virtual bool isComplete()
		{
			return pStatus == 6;
		}

		public virtual bool isNew()
		{
			return pStatus == 1;
		}

		public virtual void setComplete()
		{
			pStatus = 6;
		}

		protected internal virtual void reinitNumReply(int aNum)
		{
			pNumReply = aNum;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void reinitNumReply()
		{
			reinitNumReply(-1);
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			StringBuilder sb = new StringBuilder(32);
			// Builds a one-field description from idToString, which in this base version reports
			// every id as unknown.
			CStringFacilities.addInStringDescr(sb, "Req", idToString(pId));
			return sb.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string idToString(int aReqId)
		{
			return new StringBuilder().append("unknown id[").append(aReqId).append("]").ToString();
		}

		public virtual void setLogicalError()
		{
			pStatus = 4;
		}

		public virtual void setNotComplete()
		{
			pStatus = 3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setResult(byte aResult)
		{
			int conv = (sbyte) aResult;
			pResult = new Byte((byte)conv).intValue();
		}

		public virtual void setResult(int aResult)
		{
			pResult = aResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string statusToString()
		{
			return statusToString(pStatus);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Delegates to toStringDescr, so a subclass that overrides idToString also changes the
			// printed text.
			return toStringDescr();
		}
	}

}
