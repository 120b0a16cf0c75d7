/*
 * Base for the requests of a sequence: it records the request id, a status, a reply result and an
 * error code, while subclasses write the request bytes and read the reply. buildBuffer checks the
 * version of the sequence's communication client and calls one of two subclass encoders. Status
 * starts at NEW in the constructor and is then changed by setSent, setNotComplete, setLogicalError
 * or setComplete. statusToString and idToString turn status and id numbers into trace labels.
 * Error codes read from a reply are stored here and also passed to the sequence's reply object.
 */
namespace com.lornetro.x3.comm.client.sadfsq
{
	using System;

	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using ITracer = com.lornetro.tracecli.ITracer;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	using IKVM.Runtime;
	using Byte = java.lang.Byte;
	using Object = java.lang.Object;
	using String = java.lang.String;
	using StringBuilder = java.lang.StringBuilder;


	public abstract class CSadFsqRequest : Object
	{
		internal const int LEN_HEADER_140B = 3;

		internal const string LIB_STATUS_COMPLETE = "COMPLETE";

		internal const string LIB_STATUS_LOGICAL_ERROR = "LOGICAL_ERROR";

		internal const string LIB_STATUS_NEW = "NEW";

		internal const string LIB_STATUS_NOT_COMPLETE = "NOT_COMPLETE";

		internal const string LIB_STATUS_RESEND = "COMPLETE";

		internal const string LIB_STATUS_SENT = "SENT";

		public const string LIB_T_EFF = "T_EFF";

		public const string LIB_T_ERR = "T_ERR";

		public const string LIB_T_INI = "T_INI";

		public const string LIB_T_KUS = "T_KUS";

		public const string LIB_T_OUF = "T_OUF";

		public const string LIB_T_OUP = "T_OUP";

		public const string LIB_T_OUS = "T_OUS";

		public const string LIB_T_PAT = "T_PAT";

		public const string LIB_T_PRM = "T_PRM";

		/// <summary>
		/// Reply status codes; none of them is referenced in this class.
		/// </summary>
		public const byte S_DPL = 12;

		public const byte S_EBF = 8;

		public const byte S_ECH = 9;

		public const byte S_FER = 1;

		public const byte S_LBF = 5;

		public const byte S_LCK = 13;

		public const byte S_POS = 4;

		public const byte S_TFF = 3;

		public const byte S_VID = 2;

		/// <summary>
		/// Numeric values held in pStatus and named by statusToString; no setter in this class uses
		/// 5.
		/// </summary>
		internal const int STATUS_COMPLETE = 6;

		internal const int STATUS_LOGICAL_ERROR = 4;

		internal const int STATUS_NEW = 1;

		internal const int STATUS_NOT_COMPLETE = 3;

		internal const int STATUS_RESEND = 5;

		internal const int STATUS_SENT = 2;

		/// <summary>
		/// Request ids passed as aId; idToString maps each one to the matching LIB_T_ label.
		/// </summary>
		public const byte T_EFF = 10;

		public const byte T_ERR = 6;

		public const byte T_INI = 1;

		public const byte T_KUS = 15;

		public const byte T_OUF = 2;

		public const byte T_OUP = 4;

		public const byte T_OUS = 3;

		public const byte T_PAT = 8;

		public const byte T_PRM = 7;

		// Trace level of the request buffers built and of the replies read.
		internal const int TRACE_BUILD_BUFFER = 9;

		internal const int TRACE_READ_REP = 9;

		// Value of the leading byte of every request.
		internal const int SAD_NULL = 0;

		// Length in bytes of an int in a request.
		internal const int LGInt = 4;

		private int pId;

		/// <summary>
		/// Reply number, -1 until it is set elsewhere; getWaitedLength reports it.
		/// </summary>
		internal int pNumReply;

		private int pResult;

		/// <summary>
		/// Gives access to the communication client for the version check and to the reply that
		/// receives error codes.
		/// </summary>
		protected internal CSequenceSadfsq pSeq;

		private int pStatus;

		/// <summary>
		/// Error code decoded by setSadfsqErr, where 0 means none; hasSadfsqErr tests for a
		/// non-zero value.
		/// </summary>
		private int pSadfsqErr;

		protected internal ITracer pTracer;

		[LineNumberTable(192)]
		internal virtual int getSadfsqErr()
		{
			return pSadfsqErr;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 72, 161, 68, 104, 106})]
		internal virtual void setLogicalError(byte aByteReply)
		{
			// The status is set before the byte is decoded, so it becomes LOGICAL_ERROR even when
			// a zero byte leaves no error code.
			pStatus = 4;
			setSadfsqErr(aByteReply);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 69, 129, 68, 132, 147, 153})]
		internal virtual void setSadfsqErr(byte aByteReply)
		{
			// A zero byte keeps any earlier code and does not touch the sequence's reply.
			if (aByteReply != 0)
			{
				// Stores the distance of the unsigned byte from 256, so 255 gives 1 and 246 gives
				// 10. The same code is copied to the sequence's reply, which requires pSeq and its
				// reply to be present.
				pSadfsqErr = 256 - CBytesFacilities.unsignedByteToInt(aByteReply);
				pSeq.getSadfsqReply().setSadfsqErr(pSadfsqErr);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 122, 98, 191, 4, 135, 135, 135, 135, 135, 135})]
		internal static string statusToString(int aStatus)
		{
			switch (aStatus)
			{
				case 1: 
					return "NEW";
				case 2: 
					return "SENT";
				case 3: 
					return "NOT_COMPLETE";
				case 4: 
					return "LOGICAL_ERROR";
				case 5: 
					return "COMPLETE";
				case 6: 
					return "COMPLETE";
				default: 
					// Unknown values return a label instead of throwing; 7, for example, gives
					// "unknown status[7]".
					return new StringBuilder().append("unknown status[").append(aStatus).append("]").toString();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 54, 66, 105, 120})]
		internal virtual string toStringDescr()
		{
			StringBuilder descr = new StringBuilder(32);
			CStringFacilities.addInStringDescr(descr, "Req", idToString(pId));
			return descr.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 87, 66, 191, 40, 135, 135, 135, 135, 135, 135, 135, 135, 135})]
		internal virtual string idToString(int aReqId)
		{
			switch (aReqId)
			{
				case 1: 
					return "T_INI";
				case 2: 
					return "T_OUF";
				case 3: 
					return "T_OUS";
				case 4: 
					return "T_OUP";
				case 6: 
					return "T_ERR";
				case 7: 
					return "T_PRM";
				case 8: 
					return "T_PAT";
				case 10: 
					return "T_EFF";
				case 15: 
					return "T_KUS";
				default: 
					// Id 5 and any other unlisted value yield "unknown id[n]".
					return new StringBuilder().append("unknown id[").append(aReqId).append("]").toString();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 108, 98, 233, 33, 232, 76, 232, 69, 232, 79, 104, 104, 104})]
		internal CSadFsqRequest(ITracer aTracer, CSequenceSadfsq aSeq, int aId)
		{
			// Every request starts as NEW, with no error code and no reply number.
			pNumReply = -1;
			pStatus = 1;
			pSadfsqErr = 0;
			pTracer = aTracer;
			pSeq = aSeq;
			pId = aId;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 105, 66, 120, 138}), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		internal virtual byte[] buildBuffer()
		{
			// Clients reporting version 140003 or higher get the buildBuffer140B layout, and older
			// ones get buildBuffer130. Exceptions from the subclass encoder pass through.
			if (pSeq.getCommClient().isVersionGreaterOrEqualThan(140003))
				return buildBuffer140B();
			return buildBuffer130();
		}

		[LineNumberTable(170)]
		internal virtual int getId()
		{
			return pId;
		}

		[LineNumberTable(177)]
		internal virtual int getResult()
		{
			return pResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(184)]
		internal virtual string getResultInString()
		{
			return String.valueOf(pResult);
		}

		[LineNumberTable(199)]
		internal virtual int getStatus()
		{
			return pStatus;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(207), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		internal virtual int getWaitedLength()
		{
			// In this class the call always fails with CANT_READ and names the current pNumReply
			// in the message.
			throw new CCommException(CCommException.CANT_READ, new StringBuilder().append("wrong NumReply=[").append(pNumReply).append("]").toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(215)]
		internal virtual bool hasSadfsqErr()
		{
			return getSadfsqErr() != 0;
		}

		[LineNumberTable(249)]
		internal virtual bool isComplete()
		{
			return pStatus == 6;
		}

		[LineNumberTable(256)]
		internal virtual bool isNew()
		{
			return pStatus == 1;
		}

		[LineNumberTable(new byte[]{159, 75, 98, 104})]
		internal virtual void setComplete()
		{
			pStatus = 6;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 73, 66, 106})]
		internal virtual void setLogicalError()
		{
			// Sets LOGICAL_ERROR without an error code, because setSadfsqErr ignores a zero byte.
			setLogicalError((byte)0);
		}

		[LineNumberTable(new byte[]{159, 65, 66, 104})]
		internal virtual void setNotComplete()
		{
			pStatus = 3;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 64, 161, 68, 114})]
		internal virtual void setResult(byte aResult)
		{
			pResult = new Byte(aResult).intValue();
		}

		[LineNumberTable(new byte[]{159, 62, 130, 104})]
		internal virtual void setResult(int aResult)
		{
			pResult = aResult;
		}

		[LineNumberTable(new byte[]{159, 60, 98, 104})]
		internal virtual void setSent()
		{
			pStatus = 2;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(336)]
		internal virtual string statusToString()
		{
			return statusToString(pStatus);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(345)]
		public override string toString()
		{
			return toStringDescr();
		}

		[Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		internal abstract byte[] buildBuffer140B();

		[Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		internal abstract byte[] buildBuffer130();

		/// <summary>
		/// Together with the two encoders, this is one of the three abstract members each request
		/// type must supply.
		/// </summary>
		[Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		internal abstract int readReply(byte[] aBuffer);
	}
}
