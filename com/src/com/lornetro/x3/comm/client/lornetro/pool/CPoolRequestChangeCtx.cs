/*
 * Shared base for requests that ask the server to change the context of a pooled session. A
 * subclass builds the outgoing call in buildAckCall. When the reply comes back, its validReply
 * calls readReplyTblPrams, which routes each returned parameter by number to setServerStatus or
 * setMessage, so status and message are filled before the subclass tests them.
 * setScoringInformation then pushes the new settings onto the entry. Trace output is written only
 * when the tracer passes level 9, using a buffer popped from the tracer and pushed back
 * afterwards.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public abstract class CPoolRequestChangeCtx : CPoolRequestServer
	{
		/// <summary>
		/// Positions of reply parameters; they match the param numbers 0, 1 and 2 that the
		/// readReplyTblPrams switches dispatch on, though the switches use the literals.
		/// </summary>
		protected internal const int IDX_APPCODE = 2;

		protected internal const int IDX_MESSAGE = 1;

		protected internal const int IDX_STATUS = 0;

		/// <summary>
		/// Labels used only in trace output.
		/// </summary>
		protected internal const string LIB_MESSAGE = "Message";

		protected internal const string LIB_METHOD_READREPLY = "readReplyTblPrams";

		protected internal const string LIB_METHOD_SETMESSAGE = "setMessage";

		protected internal const string LIB_NBPARAMS = "NbParams";

		protected internal string pMessage;

		private bool pWsAnonymousUser;

		internal abstract override CPoolAckCall buildAckCall();

		[LineNumberTable(new byte[]
		{
			159,
			96,
			130,
			173,
			112,
			109,
			109,
			110,
			112,
			237,
			72,
			238,
			69,
			152,
			106
		})]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		protected internal virtual void setServerStatus(CStructParam aStructParam)
		{
			// The status comes from the parameter's result; the parameter's value is only used in
			// the exception text.
			int intValue = aStructParam.getResu().getIntValue();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName(LIB_METHOD_SETSTATUS);
				ctraceBuffer.appendDescr(LIB_STATUS, intValue);
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Status 6 is let through even when isServerStatusNormal rejects it, so validReply can
			// record the closed-database error instead of this method throwing; any other rejected
			// status stops the reply reading here, before later parameters are read.
			if (!this.isServerStatusNormal(intValue) && intValue != 6)
			{
				throw this.buildInvalidReturnCodeException(SPGMID_CHANGECTX, aStructParam.getValue());
			}
			// Stored only after the check, so a rejected status never replaces the previous one.
			base.setServerStatus(intValue);
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			98,
			141,
			112,
			109,
			109,
			124,
			112,
			175
		})]
		protected internal virtual void setMessage(CStructParam aStructParam)
		{
			// Stored as is; a reply carrying parameter 1 more than once keeps the last one.
			this.pMessage = aStructParam.getValue();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("setMessage");
				ctraceBuffer.appendDescr("Message", new string[]
				{
					this.pMessage
				});
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			127,
			97,
			68,
			243,
			42,
			236,
			69,
			232,
			83,
			104
		})]
		public CPoolRequestChangeCtx(CPoolObjectBase aPoolEntries, string aRequestId, string aSpmgId, string aUserId, string aUserPass, string aLang, bool aWsAnonymousUser) : base(aPoolEntries, aRequestId, aSpmgId, aUserId, aUserPass, aLang, null)
		{
			// The flag is kept as a bool but sent to the server as an Integer 1 or 0 through
			// getWsAnonymousUser.
			// Starts empty rather than null, since the message is sent as the second value of the
			// call.
			this.pMessage = "";
			this.pWsAnonymousUser = false;
			this.pWsAnonymousUser = aWsAnonymousUser;
		}

		[LineNumberTable(96)]
		protected internal virtual string getMessage()
		{
			return this.pMessage;
		}

		[LineNumberTable(105)]
		internal virtual Integer getWsAnonymousUser()
		{
			return new Integer(this.pWsAnonymousUser ? 1 : 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			113,
			66,
			136,
			112,
			109,
			109,
			110,
			112,
			173,
			99,
			101,
			110,
			152,
			104,
			131,
			104,
			227,
			69,
			167
		})]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;)I")]
		protected internal virtual int readReplyTblPrams(ArrayList aReplyTblParam)
		{
			int size = aReplyTblParam.size();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("readReplyTblPrams");
				ctraceBuffer.appendDescr("NbParams", size);
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Parameters are handled in list order; numbers other than 0 and 1 are skipped but
			// still counted in the returned size, which callers pass to buildNoResultException.
			for (int num = 0; num < size; num++)
			{
				CStructParam cstructParam = (CStructParam)aReplyTblParam.get(num);
				switch (cstructParam.getParamNum())
				{
				case 0:
					this.setServerStatus(cstructParam);
					break;
				case 1:
					this.setMessage(cstructParam);
					break;
				}
			}
			return size;
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			66,
			104,
			136
		})]
		internal override void setIdentity(string aUserId, string aUserWord)
		{
			// Replaces the stored credentials only; nothing is sent to the server or the entry
			// here.
			this.pUserId = aUserId;
			this.pUserPass = aUserWord;
		}

		[LineNumberTable(new byte[]
		{
			159,
			98,
			66,
			114,
			114,
			122
		})]
		protected internal virtual void setScoringInformation()
		{
			base.getEntry().changeCurrentLanguage(this.getEmail());
			base.getEntry().changeCurrentLanguage(this.getLanguage());
			// Subclasses call this from validReply only for status 1, so the entry changes only
			// after the server accepts.
			base.getEntry().changeCurrentUserAndPass(this.getUserId(), this.getUserPass());
		}

		[LineNumberTable(220)]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal override int validReply()
		{
			// Subclasses call this first and only then read the reply table.
			return base.validReply();
		}
	}
}
