/*
 * Changes only user and language. buildAckCall sends four positional values: status, message, user
 * id and language, with no password or anonymous flag, though the flag is still stored. validReply
 * reads status and message, throws REPLY_KO on status 0, applies setScoringInformation and returns
 * 1 on status 1, sets the closed-database error and returns 6 on status 6, and otherwise throws
 * buildNoResultException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestChangeCtxXtend : CPoolRequestChangeCtx
	{
		// Changes the user and language of the entry's session; no password is sent, so the
		// entry keeps an empty one.
		public CPoolRequestChangeCtxXtend(CPoolObjectBase aFather, string aRequestId, string aUserId, string aLang, bool aWsAnonymousUser)
			: base(aFather, aRequestId, SPGMID_CHANGEXTEND, aUserId, CTX_EMPTY_PASS, aLang, aWsAnonymousUser)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			103,
			199,
			231,
			69,
			205,
			209,
			241,
			69,
			241,
			75,
			199,
			120,
			110,
			110,
			238,
			74,
			103,
			142,
			144,
			180,
			144,
			200
		})]
		internal override CPoolAckCall buildAckCall()
		{
			this.initDefAction();
			this.razServerStatus();
			// Four definitions pair with the four values below by position; the first matches the
			// Integer status, the others the message, user id and language.
			ArrayList paramDefs = new ArrayList();
			this.buildOneParamDef(paramDefs, 1, 1, 1, 46);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			ArrayList paramValues = new ArrayList();
			paramValues.add(new Integer(this.getServerStatus()));
			paramValues.add(this.getMessage());
			paramValues.add(this.getUserId());
			paramValues.add(this.getLanguage());
			ArrayList ackCallArgs = new ArrayList();
			// The initArgs output precedes the extended definitions and values in the final
			// argument list.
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
			110,
			66,
			136,
			237,
			69,
			238,
			69,
			255,
			3,
			71,
			103,
			227,
			74,
			114,
			121,
			227,
			72,
			159,
			20,
			239,
			71
		})]
		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal override int validReply()
		{
			base.validReply();
			CLornetroSpgmResult lornetroSpgmResult = base.getPoolReply().getLornetroSpgmResult();
			int num = this.readReplyTblPrams(lornetroSpgmResult.getTblParam());
			int serverStatus = this.getServerStatus();
			switch (serverStatus)
			{
			case 0:
				string message = this.getPoolResources().getMessage("action.change.login", new object[]
				{
					this.getMessage(),
					this.getUserId(),
					this.getLanguage()
				});
				throw new CCommException(CCommException.REPLY_KO, message);
			case 1:
				// The entry is changed only here, after the server accepted the change.
				this.setScoringInformation();
				return 1;
			case 6:
			{
				string closedMessage = this.getPoolResources().getMessage("error.sgbd.closed");
				// The closed-database status is reported through the entries rather than thrown,
				// and the caller sees 6.
				this.getEntry().getEntries().setOnError(new CCommException(CCommException.WS_SGBD_CLOSED, closedMessage));
				return 6;
			}
			}
			throw this.buildNoResultException(this.getSpgmId(), this.getServerStatus(), num);
		}
	}
}
