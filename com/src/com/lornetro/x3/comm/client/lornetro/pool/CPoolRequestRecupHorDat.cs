/*
 * Builds the call to the AWEB:RECUPHDAT program for one web service identifier and time stamp, and
 * reads back an updated time stamp and a status. buildAckCall sends the identifier, the stored
 * time stamp and the reset status -1 as three extended parameters, keeping the definition and
 * value lists in fields. validReply first runs the base no-result check. It then reads parameter 1
 * into pHorDat and parameter 2 into the status, and turns status 9 into a logical error that names
 * the time stamp and the identifier.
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
	public class CPoolRequestRecupHorDat : CPoolRequestServer
	{
		private const int IDX_HORDAT = 1;

		private const int IDX_STATUS = 2;

		private string pWebServiceId;

		/// <summary>
		/// Starts as the caller's time stamp and is replaced by the value of parameter 1 in each
		/// reply, so getHdat returns the server's value once a reply has been read.
		/// </summary>
		private string pHorDat;

		/// <summary>
		/// Rebuilt on every buildAckCall, so only the latest call's definitions and values are
		/// held.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/Short;>;")]
		private ArrayList pParamDefs;

		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		private ArrayList pParamValue;

		[LineNumberTable(new byte[]

		{
			159, 128, 162, 246, 44, 236, 69, 140, 136, 232,
			77, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestRecupHorDat(CPoolObjectBase aFather, string aRequestId, string aWebServiceId, string aWebServiceTimeStamp)
			: base(aFather, aRequestId, "AWEB:RECUPHDAT", null)
		{
			pWebServiceId = "";
			pHorDat = "";
			pParamDefs = null;
			pParamValue = null;
			pWebServiceId = aWebServiceId;
			pHorDat = aWebServiceTimeStamp;
		}

		[LineNumberTable(187)]
		internal virtual string getHdat()
		{
			return pHorDat;
		}

		[LineNumberTable(179)]
		internal virtual string getWebServiceId()
		{
			return pWebServiceId;
		}

		[LineNumberTable(new byte[]

		{
			159, 86, 98, 109
		})]
		private void setHorDat(CStructParam aStructParam)
		{
			pHorDat = aStructParam.getValue();
		}

		[LineNumberTable(new byte[]

		{
			159, 84, 130, 173, 144, 109, 109, 110, 112, 205,
			239, 70, 153, 106
		})]
		private void setServerStatus(CStructParam aStructParam)
		{
			int intValue = aStructParam.getResu().getIntValue();
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(CPoolRequestServer.LIB_METHOD_SETSTATUS);
				traceBuffer.appendDescr(CPoolRequestServer.LIB_STATUS, intValue);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			// Status 9 is accepted even when the reply class does not count it as normal, so
			// validReply can report it with its own message instead of an invalid return code.
			if (!isServerStatusNormal(intValue) && intValue != 9)
			{
				throw buildInvalidReturnCodeException(getSpgmId(), aStructParam.getValue());
			}
			base.setServerStatus(intValue);
		}

		[LineNumberTable(new byte[]

		{
			159, 93, 162, 104, 99, 133, 110, 184, 104, 131,
			104, 195, 135
		})]
		private int readReplyTblPrams(ArrayList aReplyTblParam)
		{
			// Parameters are matched by number, not position, so their order in the reply does not
			// matter; other numbers are counted and ignored.
			int nbParams = aReplyTblParam.size();
			for (int index = 0; index < nbParams; index++)
			{
				CStructParam p = (CStructParam)aReplyTblParam.get(index);
				switch (p.getParamNum())
				{
				case 1:
					setHorDat(p);
					break;
				case 2:
					setServerStatus(p);
					break;
				}
			}
			return nbParams;
		}

		/// <summary>
		/// Labels use the status.hordat. prefix instead of the base status.spgm. prefix; for
		/// example, status 9 looks up status.hordat.9.
		/// </summary>
		[LineNumberTable(328)]
		internal override string serverStatusToString(int aStatus)
		{
			return getPoolResources().getLabel("status.hordat." + aStatus);
		}

		[LineNumberTable(new byte[]

		{
			159, 124, 162, 248, 28, 236, 69, 140, 136, 232,
			93, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestRecupHorDat(CPoolObjectBase aFather, string aRequestId, string aWebServiceId, string aWebServiceTimeStamp, int aDebugFlag)
			: base(aFather, aRequestId, "AWEB:RECUPHDAT", null, aDebugFlag)
		{
			pWebServiceId = "";
			pHorDat = "";
			pParamDefs = null;
			pParamValue = null;
			pWebServiceId = aWebServiceId;
			pHorDat = aWebServiceTimeStamp;
		}

		[LineNumberTable(new byte[]

		{
			159, 114, 98, 135, 199, 236, 69, 214, 214, 242,
			75, 140, 115, 115, 253, 71, 103, 174, 186, 180,
			144, 200
		})]
		internal override CPoolAckCall buildAckCall()
		{
			// initDefAction sets the argument and extension sizes that initArgs and initExtends
			// rely on, so it must come first.
			initDefAction();
			razServerStatus();
			pParamDefs = new ArrayList();
			buildOneParamDef(pParamDefs, 1, 1, 255, 122);
			buildOneParamDef(pParamDefs, 1, 1, 255, 122);
			buildOneParamDef(pParamDefs, 1, 1, 0, 46);
			pParamValue = new ArrayList();
			pParamValue.add(getWebServiceId());
			pParamValue.add(getHdat());
			// The status was just reset to -1 by razServerStatus, so -1 is sent.
			pParamValue.add(new Integer(getServerStatus()));
			ArrayList ackCallArgs = new ArrayList();
			ackCallArgs.addAll(initArgs());
			ackCallArgs.addAll(initExtends(pParamDefs, pParamValue));
			CPoolAckCall cPoolAckCall = new CPoolAckCall(getFather(), this, ackCallArgs);
			if (this.pTracer.traceLevelFilter(9))
			{
				traceBuildAckCall(cPoolAckCall);
			}
			return cPoolAckCall;
		}

		[LineNumberTable(new byte[]

		{
			159, 73, 162, 136, 237, 69, 238, 69, 255, 1,
			70, 227, 73, 127, 35, 239, 71
		})]
		internal override int validReply()
		{
			base.validReply();
			CLornetroSpgmResult lornetroSpgmResult = getPoolReply().getLornetroSpgmResult();
			int nbParams = readReplyTblPrams(lornetroSpgmResult.getTblParam());
			// A reply without parameter 2 leaves the status at -1 and reaches the default
			// no-result exception.
			switch (getServerStatus())
			{
			default:
				throw buildNoResultException(getSpgmId(), getServerStatus(), nbParams);
			case 0:
			case 1:
				return 1;
			// The message reads pHorDat after the reply has been read, so it shows the time stamp
			// returned in parameter 1 if there was one.
			case 9:
				throw new CCommException(CCommException.LOGICAL_ERROR, getPoolResources().getMessage("action.recup.hordat", new object[]
				{
					getSpgmId(),
					serverStatusToString(getServerStatus()),
					getHdat(),
					getWebServiceId()
				}));
			}
		}
	}
}
