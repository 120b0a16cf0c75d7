/*
 * Runs acknowledged calls for a server session and simulates a single target,
 * "QLFWSADD:ADDDECIMAL", by adding the first two decimal parameters into the third. Any other
 * target is left untouched and gets RESU_NULL. At trace level 9, each call is first logged twice:
 * once as a summary and once with a full parameter dump.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.util;

namespace com.lornetro.testers.x3.servers
{
	public class CActionRunnerBridge : CRunnerAckCall
	{
		internal const string SIMU_ERRMESS_PREFIX = "La simulation de QLFWSADD:ADDDECIMAL necessite : ";

		private CStructResu simuAddDecimal(CAckCallParameters aAckCallParameters)
		{
			// The target needs exactly three parameters, and each must be decimal. Any failed
			// check throws, so the later checks and the sum are never reached.
			if (aAckCallParameters.size() != 3)
			{
				this.throwCommException("La simulation de QLFWSADD:ADDDECIMAL necessite : 3 parametres (12 shorts).");
			}
			if (!((CAckCallParameter)aAckCallParameters.get(0)).isDecimal())
			{
				this.throwCommException("La simulation de QLFWSADD:ADDDECIMAL necessite : un premier parametre decimal.");
			}
			if (!((CAckCallParameter)aAckCallParameters.get(1)).isDecimal())
			{
				this.throwCommException("La simulation de QLFWSADD:ADDDECIMAL necessite : un deuxieme parametre decimal.");
			}
			if (!((CAckCallParameter)aAckCallParameters.get(2)).isDecimal())
			{
				this.throwCommException("La simulation de QLFWSADD:ADDDECIMAL necessite : un troisieme parametre decimal.");
			}
			java.math.BigDecimal firstValue = ((CAckCallParameter)aAckCallParameters.get(0)).getResu().getDecimalValue();
			java.math.BigDecimal secondValue = ((CAckCallParameter)aAckCallParameters.get(1)).getResu().getDecimalValue();
			// The sum is a BigDecimal addition, for example 1.5 + 2.25 gives 3.75. It is written
			// back into the third parameter, which is how the caller receives the result.
			java.math.BigDecimal sum = firstValue.add(secondValue);
			((CAckCallParameter)aAckCallParameters.get(2)).setValue(sum);
			return CStructResu.RESU_NULL;
		}

		/// <summary>
		/// Always throws a CCommException with code 62, so it never returns to the caller.
		/// </summary>
		private void throwCommException(string aMess)
		{
			CCommException throwable = new CCommException(62, aMess);
			throw throwable;
		}

		public CActionRunnerBridge(ITracer aTracer, CSession aLornetroSession, int protocolVersion)
			: base(aTracer, aLornetroSession, protocolVersion)
		{
		}

		protected internal override CStructResu executeCall(string aTarget, CAckCallParameters aAckCallParameters)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				// Borrows a trace buffer and uses it for two entries in turn, then hands it back
				// with pushTraceBuffer.
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECCALLS);
				cTraceBuffer.appendDescr(LIB_TARGET, new string[]
				{
					aTarget
				});
				cTraceBuffer.appendDescr(LIB_NBDEFS, aAckCallParameters.size());
				cTraceBuffer.appendDescr(LIB_NBVALUES, aAckCallParameters.getNbValues());
				this.pTracer.trace(this, 9, cTraceBuffer);
				cTraceBuffer.delete();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECCALLS);
				cTraceBuffer.appendDescr(LIB_TARGET, new string[]
				{
					aTarget
				});
				aAckCallParameters.dumpInfosInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CStructResu result = CStructResu.RESU_NULL;
			// The comparison is case-sensitive. Unmatched targets fall through with RESU_NULL.
			if ("QLFWSADD:ADDDECIMAL".Equals(aTarget))
			{
				result = this.simuAddDecimal(aAckCallParameters);
			}
			return result;
		}
	}
}
