/*
 * Changes user, password and language on the server and, once the server accepts, on the pool
 * entry. buildAckCall sends six positional values (status, message, user id, password, language
 * and the anonymous flag), each paired with the definition at the same position. validReply reads
 * status and message through the base readReplyTblPrams, so any app code parameter is ignored. It
 * then throws on status 0, applies setScoringInformation and returns 1 on status 1, and records
 * the closed-database error and returns 6 on status 6.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestChangeCtxStd : CPoolRequestChangeCtx
	{
		// Changes the user, password and language of the entry's session.
		public CPoolRequestChangeCtxStd(CPoolObjectBase aFather, string aRequestId, string aUserId, string aUserPass, string aLang, bool aWsAnonymousUser)
			: base(aFather, aRequestId, SPGMID_CHANGECTX, aUserId, aUserPass, aLang, aWsAnonymousUser)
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
			209,
			209,
			241,
			69,
			237,
			75,
			199,
			120,
			110,
			110,
			110,
			206,
			238,
			70,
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
			// Must run before getServerStatus is read for the first value.
			this.razServerStatus();
			// Six definitions for six values; the last definition differs from the four before it
			// and pairs with the Integer anonymous flag.
			ArrayList paramDefs = new ArrayList();
			this.buildOneParamDef(paramDefs, 1, 1, 1, 46);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 255, 122);
			this.buildOneParamDef(paramDefs, 1, 1, 0, 46);
			ArrayList paramValues = new ArrayList();
			paramValues.add(new Integer(this.getServerStatus()));
			paramValues.add(this.getMessage());
			paramValues.add(this.getUserId());
			paramValues.add(this.getUserPass());
			paramValues.add(this.getLanguage());
			paramValues.add(this.getWsAnonymousUser());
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
			108,
			98,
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
			// Runs first; the status tested below comes only from this reply's table.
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
				// Only success changes the entry, so a refused change leaves its user, password
				// and language as before.
				this.setScoringInformation();
				return 1;
			case 6:
			{
				string closedMessage = this.getPoolResources().getMessage("error.sgbd.closed");
				this.getEntry().getEntries().setOnError(new CCommException(CCommException.WS_SGBD_CLOSED, closedMessage));
				return 6;
			}
			}
			// The count passed here is the total number of reply parameters, including ones
			// readReplyTblPrams skipped.
			throw this.buildNoResultException(this.getSpgmId(), this.getServerStatus(), num);
		}
	}
}
