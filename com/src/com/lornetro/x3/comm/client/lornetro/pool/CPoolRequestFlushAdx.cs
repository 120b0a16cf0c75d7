/*
 * Builds the call that runs the AFLUSHADX:FLUSHADX program and interprets its reply. buildAckCall
 * sizes the argument lists from the protocol definition, resets the status to -1 and sends that
 * status as the single extended parameter. After the reply arrives, validReply runs the shared
 * no-result check in the base class. It then scans the returned parameters for number 0 to record
 * the server status, and maps that status either to success or to an exception.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestFlushAdx : CPoolRequestServer
	{
		private const int IDX_STATUS = 0;

		[LineNumberTable(new byte[]

		{
			159, 105, 98, 173, 144, 109, 109, 110, 112, 205,
			234, 70, 185, 106
		})]
		private void setServerStatus(CStructParam aStructParam)
		{
			// The status comes from the parameter's result as an integer; the raw string value is
			// used only in the exception text.
			int intValue = aStructParam.getResu().getIntValue();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(CPoolRequestServer.LIB_METHOD_SETSTATUS);
				traceBuffer.appendDescr(CPoolRequestServer.LIB_STATUS, intValue);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			// A status that the reply class does not count as normal fails here, before it is
			// stored, so pServerStatus keeps its previous value.
			if (!isServerStatusNormal(intValue))
			{
				throw buildInvalidReturnCodeException(getSpgmId(), aStructParam.getValue());
			}
			base.setServerStatus(intValue);
		}

		[LineNumberTable(new byte[]

		{
			159, 112, 162, 104, 99, 133, 110, 177, 104, 195,
			135
		})]
		private int readReplyTblPrams(ArrayList aReplyTblParam)
		{
			// Only parameter number 0 is read; the others are counted but ignored. The full count
			// is returned so validReply can include it in the no-result exception.
			int nbParams = aReplyTblParam.size();
			for (int index = 0; index < nbParams; index++)
			{
				CStructParam p = (CStructParam)aReplyTblParam.get(index);
				if (p.getParamNum() == 0)
				{
					setServerStatus(p);
				}
			}
			return nbParams;
		}

		[LineNumberTable(new byte[]

		{
			159, 134, 130, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestFlushAdx(CPoolObjectBase aPoolEntries, string aRequestId)
			: base(aPoolEntries, aRequestId, "AFLUSHADX:FLUSHADX", null)
		{
		}

		[LineNumberTable(new byte[]

		{
			159, 126, 66, 103, 199, 231, 69, 237, 75, 167,
			248, 71, 135, 110, 144, 180, 144, 200
		})]
		internal override CPoolAckCall buildAckCall()
		{
			// initDefAction must run first: it sets pSizeArg and pSizeExtend, which start at 0 and
			// would otherwise make initArgs and initExtends return empty lists.
			initDefAction();
			razServerStatus();
			ArrayList paramDefs = new ArrayList();
			buildOneParamDef(paramDefs, 1, 1, 0, 46);
			ArrayList paramValues = new ArrayList();
			// razServerStatus has just set the status to -1, so the value sent is -1.
			paramValues.add(new Integer(getServerStatus()));
			ArrayList ackCallArgs = new ArrayList();
			// Arguments come before extensions in the final list.
			ackCallArgs.addAll(initArgs());
			ackCallArgs.addAll(initExtends(paramDefs, paramValues));
			CPoolAckCall cPoolAckCall = new CPoolAckCall(getFather(), this, ackCallArgs);
			if (this.pTracer.traceLevelFilter(9))
			{
				traceBuildAckCall(cPoolAckCall);
			}
			return cPoolAckCall;
		}

		[LineNumberTable(new byte[]

		{
			159, 95, 162, 136, 237, 69, 238, 69, 248, 70,
			195, 127, 16, 239, 71
		})]
		internal override int validReply()
		{
			base.validReply();
			CLornetroSpgmResult lornetroSpgmResult = getPoolReply().getLornetroSpgmResult();
			int nbParams = readReplyTblPrams(lornetroSpgmResult.getTblParam());
			// If no parameter 0 came back, the status is still -1 and falls to the default case;
			// for example, an empty reply gives a no-result exception with a count of 0.
			switch (getServerStatus())
			{
			default:
				throw buildNoResultException(getSpgmId(), getServerStatus(), nbParams);
			case 0:
			case 1:
				return 1;
			case 2:
			case 3:
			case 4:
			case 5:
				throw new CCommException(CCommException.REPLY_KO, getPoolResources().getMessage("action.flush.adx", new object[]
				{
					getSpgmId(),
					Integer.toString(getServerStatus())
				}));
			}
		}
	}
}
