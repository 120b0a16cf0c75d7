/*
 * Asks the server to change a session's context and, on refusal, withdraws authorization from the
 * request that triggered it. buildAckCall sends ten positional values: status, message, app code,
 * credentials, language, the anonymous flag, synchro mode, context type and context. validReply
 * first marks the initial request unauthorized when the reply has no result or any result value
 * equals $CHGLOGINSD_BADUSRORPWD. It then reads parameters 0 to 2 and decides by status. Status 1
 * with an empty app code applies user, context, password and language to the entry, and a
 * non-empty app code is thrown as a connect error.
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
	public class CPoolRequestChangeCtxSD : CPoolRequestChangeCtx
	{
		// Changes the context of the entry's session for aInitialRequest, which is told when the
		// change is refused.
		public CPoolRequestChangeCtxSD(CPoolRequestServer aInitialRequest, CPoolObjectBase aFather, string aRequestId, string aUserId, string aUserPass, string aLang, bool aWsAnonymousUser, int aSynchroMode, string aTypContext, string aContext)
			: base(aFather, aRequestId, SPGMID_CHANGECTXSD, aUserId, aUserPass, aLang, aWsAnonymousUser)
		{
			// Kept only to clear its authorization in validReply; nothing else of it is read here.
			this.initialRequest = aInitialRequest;
			this.synchroMode = aSynchroMode;
			this.typContext = aTypContext;
			this.context = aContext;
			// Starts empty so a reply without parameter 2 passes the app code check in validReply.
			this.pAppCode = "";
		}

		[LineNumberTable(150)]
		public virtual string getAppCode()
		{
			return this.pAppCode;
		}

		[LineNumberTable(158)]
		public virtual int getSynchroMode()
		{
			return this.synchroMode;
		}

		[LineNumberTable(162)]
		public virtual string getTypContext()
		{
			return this.typContext;
		}

		[LineNumberTable(154)]
		public virtual string getContext()
		{
			return this.context;
		}

		[LineNumberTable(new byte[]
		{
			159,
			90,
			130,
			141,
			112,
			109,
			109,
			124,
			112,
			175
		})]
		private void setAppCode(CStructParam aStructParam)
		{
			// Whatever the server sends as parameter 2 replaces any value given through the public
			// setAppCode.
			this.pAppCode = aStructParam.getValue();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("setMessage");
				ctraceBuffer.appendDescr("Message", new string[]
				{
					this.pAppCode
				});
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			83,
			130,
			114,
			116,
			38,
			136
		})]
		protected internal override void setScoringInformation()
		{
			base.getEntry().changeCurrentLanguage(this.getLanguage());
			// The context is passed along with the credentials, between user id and password.
			base.getEntry().changeCurrentUserAndPass(this.getUserId(), this.getContext(), this.getUserPass());
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			103,
			199,
			231,
			69,
			237,
			69,
			241,
			69,
			241,
			70,
			241,
			69,
			241,
			69,
			241,
			70,
			237,
			70,
			237,
			71,
			241,
			71,
			241,
			76,
			135,
			120,
			110,
			142,
			110,
			110,
			206,
			238,
			69,
			115,
			110,
			238,
			70,
			103,
			142,
			144,
			180,
			112,
			200
		})]
		internal override CPoolAckCall buildAckCall()
		{
			// Must run before getServerStatus is read below, so the status value sent follows
			// razServerStatus.
			this.initDefAction();
			this.razServerStatus();
			// Definitions and values pair by position, ten of each: the first definition describes
			// the Integer status, the seventh the anonymous flag and the eighth the synchro mode.
			// Adding a value means adding its definition at the same place.
			ArrayList paramDefs = new ArrayList();
			this.buildOneParamDef(paramDefs, 1, 1, 1, 46);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 0, 46);
			this.buildOneParamDef(paramDefs, 1, 1, 0, 46);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			ArrayList paramValues = new ArrayList();
			paramValues.add(new Integer(this.getServerStatus()));
			paramValues.add(this.getMessage());
			paramValues.add(this.getAppCode());
			paramValues.add(this.getUserId());
			paramValues.add(this.getUserPass());
			paramValues.add(this.getLanguage());
			paramValues.add(this.getWsAnonymousUser());
			paramValues.add(Integer.valueOf(this.getSynchroMode()));
			paramValues.add(this.getTypContext());
			paramValues.add(this.getContext());
			// The common arguments from initArgs come first, then the extended definitions and
			// values.
			ArrayList ackCallArgs = new ArrayList();
			ackCallArgs.addAll(this.initArgs());
			ackCallArgs.addAll(this.initExtends(paramDefs, paramValues));
			CPoolAckCall cpoolAckCall = new CPoolAckCall(this.getFather(), this, ackCallArgs);
			if (this.pTracer.traceLevelFilter(9))
			{
				this.traceBuildAckCall(cpoolAckCall);
			}
			return cpoolAckCall;
		}

		[LineNumberTable(new byte[]
		{
			159,
			87,
			162,
			104
		})]
		public virtual void setAppCode(string pAppCode)
		{
			// Sent by the next buildAckCall; a reply carrying parameter 2 overwrites it.
			this.pAppCode = pAppCode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			86,
			162,
			104
		})]
		public virtual void setContext(string context)
		{
			this.context = context;
		}

		[LineNumberTable(new byte[]
		{
			159,
			81,
			66,
			104
		})]
		public virtual void setSynchroMode(int synchroMode)
		{
			this.synchroMode = synchroMode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			80,
			66,
			104
		})]
		public virtual void setTypContext(string typContext)
		{
			this.typContext = typContext;
		}

		[LineNumberTable(new byte[]
		{
			159,
			77,
			66,
			118,
			114,
			118,
			127,
			12,
			120,
			141,
			163,
			136,
			205,
			238,
			69,
			159,
			6,
			118,
			118,
			251,
			69,
			167,
			227,
			75,
			115,
			117,
			102,
			227,
			71,
			117,
			57,
			136,
			240,
			70
		})]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal override int validReply()
		{
			// Runs before base.validReply, so the initial request is marked unauthorized even if
			// that call then throws.
			if (base.getPoolReply() != null && !base.getPoolReply().hasSpgmResult())
			{
				this.initialRequest.setAuthorized(false);
			}
			else if (base.getPoolReply() != null && base.getPoolReply().hasSpgmResult())
			{
				// Every result value is checked, so a match anywhere in the table withdraws
				// authorization; no match leaves the flag as it was.
				Iterator iterator = base.getPoolReply().getLornetroSpgmResult().getTblParam().iterator();
				while (iterator.hasNext())
				{
					CStructParam cstructParam = (CStructParam)iterator.next();
					string value = cstructParam.getResu().getValue();
					if (String.instancehelper_equals(value, "$CHGLOGINSD_BADUSRORPWD"))
					{
						this.initialRequest.setAuthorized(false);
					}
				}
			}
			base.validReply();
			CLornetroSpgmResult lornetroSpgmResult = base.getPoolReply().getLornetroSpgmResult();
			// Fills status, message and app code; a status that setServerStatus rejects throws
			// here, before the switch.
			int nbParams = this.readReplyTblPrams(lornetroSpgmResult.getTblParam());
			int serverStatus = this.getServerStatus();
			switch (serverStatus)
			{
			case 0:
				// Status 0 is a refusal: the resource text is built from the server message, user
				// id and language and thrown as REPLY_KO.
				string message = this.getPoolResources().getMessage("action.change.login", new object[]
				{
					this.getMessage(),
					this.getUserId(),
					this.getLanguage()
				});
				throw new CCommException(CCommException.REPLY_KO, message);
			case 1:
				// Example: status 1 with app code "ABC" throws "can't connect ABC" and leaves the
				// entry unchanged; with an empty or null app code the entry gets the new settings
				// and 1 is returned.
				if (this.getAppCode() != null && String.instancehelper_length(this.getAppCode()) != 0)
				{
					throw new CCommException(CCommException.WHY_CANT_CONNECT, new StringBuilder().append("can't connect ").append(this.getAppCode()).toString());
				}
				this.setScoringInformation();
				return 1;
			case 6:
			{
				string closedMessage = this.getPoolResources().getMessage("error.sgbd.closed");
				// Status 6 does not throw: the closed-database error is stored on the entries and
				// 6 is returned.
				this.getEntry().getEntries().setOnError(new CCommException(CCommException.WS_SGBD_CLOSED, closedMessage));
				return 6;
			}
			}
			// Reached for an accepted status other than 0, 1 and 6, or when no parameter 0 came
			// back; nbParams counts every reply parameter, skipped ones included.
			throw this.buildNoResultException(this.getSpgmId(), this.getServerStatus(), nbParams);
		}

		[LineNumberTable(new byte[]
		{
			159,
			99,
			130,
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
			154,
			104,
			131,
			104,
			131,
			104,
			195,
			170
		})]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;)I")]
		protected internal override int readReplyTblPrams(ArrayList aReplyTblParam)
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
			for (int idx = 0; idx < size; idx++)
			{
				CStructParam cstructParam = (CStructParam)aReplyTblParam.get(idx);
				// Same dispatch as the base version plus parameter 2; a later parameter with the
				// same number replaces an earlier one.
				switch (cstructParam.getParamNum())
				{
				case 0:
					this.setServerStatus(cstructParam);
					break;
				case 1:
					this.setMessage(cstructParam);
					break;
				case 2:
					this.setAppCode(cstructParam);
					break;
				}
			}
			return size;
		}

		/// <summary>
		/// Sent as the eighth to tenth values of the call; context is also passed to the entry on
		/// success.
		/// </summary>
		private int synchroMode;

		private string typContext;

		private string context;

		private string pAppCode;

		/// <summary>
		/// The request that asked for this change; validReply clears its authorization on refusal.
		/// </summary>
		private CPoolRequestServer initialRequest;
	}
}
