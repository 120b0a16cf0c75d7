/*
 * Handles the ack-call action (id 1077) that arrives on a connection and answers it with
 * writeNDRESULT. execAction checks that the segment has at least two args and two extends, then
 * reads the target, the debug-flag bitmask, the parameter-definition shorts and the value resus.
 * It builds CAckCallParameters from them, runs executeCall with a timer around it, and sends back
 * the result, the modified parameters and a four-entry debug list. Both execAction overloads and
 * the newer error path first cap the protocol number at the remote side's number. On failure,
 * execOnRunError derives the debug flag again and sends the exception together with its debug
 * list.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;

using IKVM.Runtime;

using java.io;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.server.lornetro
{
	public class CRunnerAckCall : CRunnerAction
	{
		/// <summary>
		/// Java-style enum of the four debug options that isDebugFlagOn maps to bits; toString
		/// returns the display name passed as the third constructor argument, not the constant
		/// name.
		/// </summary>
		public sealed class EDebugFlag : Enum
		{
			internal static EDebugFlag detailExec;

			internal static EDebugFlag detailTrace;

			internal static EDebugFlag timeExec;

			internal static EDebugFlag timeTotal;

			private string name;

			/// <summary>
			/// Holds the constants in ordinal order; values() hands out a clone so callers cannot
			/// reorder or replace the shared array.
			/// </summary>
			private static EDebugFlag[] allFlags;

			public static EDebugFlag DETAILEXEC
			{
				get
				{
					return detailExec;
				}
			}

			public static EDebugFlag DETAILTRACE
			{
				get
				{
					return detailTrace;
				}
			}

			public static EDebugFlag TIMEXEC
			{
				get
				{
					return timeExec;
				}
			}

			public static EDebugFlag TIMETOTAL
			{
				get
				{
					return timeTotal;
				}
			}

			private EDebugFlag(string aEnumName, int aOrdinal, string name)
				: base(aEnumName, aOrdinal)
			{
				this.name = name;
			}

			public static EDebugFlag[] values()
			{
				return (EDebugFlag[])allFlags.Clone();
			}

			/// <summary>
			/// Looks up by constant name such as "DETAILEXEC", not by the display name that
			/// toString returns, because Enum.valueOf matches the first constructor argument.
			/// </summary>
			public static EDebugFlag valueOf(string name)
			{
				return (EDebugFlag)Enum.valueOf(ikvm.@internal.ClassLiteral<EDebugFlag>.Value, name);
			}

			public override string toString()
			{
				return name;
			}

			/// <summary>
			/// The four constants are created before allFlags, so the array never holds nulls.
			/// </summary>
			static EDebugFlag()
			{
				detailExec = new EDebugFlag("DETAILEXEC", 0, "detailException");
				detailTrace = new EDebugFlag("DETAILTRACE", 1, "detailTrace");
				timeExec = new EDebugFlag("TIMEXEC", 2, "timeexecution");
				timeTotal = new EDebugFlag("TIMETOTAL", 3, "totaltime");
				allFlags = new EDebugFlag[4] { detailExec, detailTrace, timeExec, timeTotal };
			}
		}

		/// <summary>
		/// Labels written into trace buffers by executeCall and buildtraceExecuteCall.
		/// </summary>
		protected internal const string LIB_METHOD_EXECCALLS = "exececuteCall";

		protected internal const string LIB_NBDEFS = "NbParamDefs";

		protected internal const string LIB_NBVALUES = "NbParamValues";

		protected internal const string LIB_RESU = "Resu";

		protected internal const string LIB_TARGET = "Target";

		protected internal const string LIB_ACPS = "AckCallParameters";

		/// <summary>
		/// Passed unchanged to every CAckCallParameters built by this runner.
		/// </summary>
		private int protocolVersion;

		/// <summary>
		/// Bit layout: detailExec is bit 0 (1), timeTotal bit 1 (2), timeExec bit 2 (4),
		/// detailTrace bit 3 (8). Each branch masks one bit and shifts it down to 0 or 1. Example:
		/// flag 10 (binary 1010) turns on timeTotal and detailTrace only.
		/// </summary>
		public virtual bool isDebugFlagOn(int aDebugFlag, EDebugFlag aDebugName)
		{
			int bit = 0;
			if (aDebugName.equals(EDebugFlag.detailExec))
			{
				bit = aDebugFlag & 1;
			}
			else if (aDebugName.equals(EDebugFlag.detailTrace))
			{
				bit = (aDebugFlag & 8) >> 3;
			}
			else if (aDebugName.equals(EDebugFlag.timeTotal))
			{
				bit = (aDebugFlag & 2) >> 1;
			}
			else if (aDebugName.equals(EDebugFlag.timeExec))
			{
				bit = (aDebugFlag & 4) >> 2;
			}
			return bit == 1;
		}

		/// <summary>
		/// Reads the integer in arg slot 2. Any failure that maps to a java.lang.Exception, such as
		/// a missing or wrongly typed arg, yields 0, which turns every debug option off. Failures
		/// that do not map that way are rethrown.
		/// </summary>
		private int verifyDebugFlag(CSegmentActionExtended aSegmentActionExtended)
		{
			try
			{
				return aSegmentActionExtended.getNodeArgInt(2).getIntValue();
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				return 0;
			}
		}

		/// <summary>
		/// The cast throws before any count check if the segment is not extended. Two args cover
		/// slot 0 and the target in slot 1. Two extends cover the definitions in extend 0 and the
		/// values in extend 1. The debug-flag arg in slot 2 is optional, which is why
		/// verifyDebugFlag guards its read.
		/// </summary>
		private CSegmentActionExtended verifySegment(CSegmentAction aSegmentAction)
		{
			CSegmentActionExtended cSegmentActionExtended = (CSegmentActionExtended)aSegmentAction;
			if (cSegmentActionExtended.getNbArgs() < 2)
			{
				string message = "Not enougth Args";
				throw new CCommException(CCommException.CANT_EXEC_NODE, message);
			}
			if (cSegmentActionExtended.getNbExtends() < 2)
			{
				string message = "Not enougth Extends";
				throw new CCommException(CCommException.CANT_EXEC_NODE, message);
			}
			return cSegmentActionExtended;
		}

		private string verifytarget(CSegmentActionExtended aSegmentActionExtended)
		{
			return aSegmentActionExtended.getNodeArgString(1).getStringValue();
		}

		/// <summary>
		/// Looks up the definition of action 1077 for the capped protocol number. The debug-flag
		/// arg is read only when that definition declares more than two args; otherwise the flag is
		/// 0.
		/// </summary>
		protected internal virtual int getDebugFlagFromAction(CSegmentActionExtended aSegmentAction, int protocolNum)
		{
			CDefAction action = CProtocolDefs.getProtocoleDefs().getProtocolDef(protocolNum, pTracer).findAction(1077);
			int result = 0;
			if (action.getDefinitionArgs().size() > 2)
			{
				result = verifyDebugFlag(aSegmentAction);
			}
			return result;
		}

		/// <summary>
		/// Extend 0 must be a short table whose length is a whole multiple of the entries per
		/// definition from isDefWithTyp. Example with 4 per definition: 12 shorts give three
		/// definitions, while 10 shorts leave remainder 2 and throw. An empty table passes because
		/// 0 % n is 0.
		/// </summary>
		private int[] verifyExtendDefs(CSegmentActionExtended aSegmentActionExtended)
		{
			CNodeExtend nodeExtend = aSegmentActionExtended.getNodeExtend(0);
			if (!(nodeExtend is CNodeExtendTblShort))
			{
				string actualName = java.lang.Object.instancehelper_getClass(nodeExtend).getSimpleName();
				string expectedName = ikvm.@internal.ClassLiteral<CNodeExtendTblShort>.Value.getSimpleName();
				string message = String.format("Not the right typ of extend. [%s] versus [%s] ", new object[2]
				{
					actualName,
					expectedName
				});
				throw new CCommException(CCommException.CANT_EXEC_NODE, message);
			}
			int[] shortsInArray = ((CNodeExtendTblShort)nodeExtend).getShortsInArray();
			int nbShorts = shortsInArray.Length;
			int nbInfosPerDef = isDefWithTyp();
			int remainder;
			if (nbInfosPerDef == -1)
			{
				remainder = 0;
			}
			else
			{
				remainder = nbShorts % nbInfosPerDef;
			}
			if (remainder != 0)
			{
				string message = "not the right number of info per param def.";
				throw new CCommException(CCommException.CANT_EXEC_NODE, message);
			}
			return shortsInArray;
		}

		/// <summary>
		/// Extend 1 must be a resu table, and its array is handed as is to CAckCallParameters.
		/// </summary>
		private CStructResu[] verifyExtendResus(CSegmentActionExtended aSegmentActionExtended)
		{
			CNodeExtend nodeExtend = aSegmentActionExtended.getNodeExtend(1);
			if (!(nodeExtend is CNodeExtendTblResu))
			{
				string actualName = java.lang.Object.instancehelper_getClass(nodeExtend).getSimpleName();
				string expectedName = ikvm.@internal.ClassLiteral<CNodeExtendTblResu>.Value.getSimpleName();
				string message = String.format("Not the right typ of extend. [%s] versus [%s] ", new object[2]
				{
					actualName,
					expectedName
				});
				throw new CCommException(CCommException.CANT_EXEC_NODE, message);
			}
			return ((CNodeExtendTblResu)nodeExtend).getResusInArray();
		}

		/// <summary>
		/// Returns a CLOB resu whose text is the target followed by the dump that the parameters
		/// write into a fresh buffer. A target equal to "ERREUR", ignoring case, throws a
		/// java.lang.Exception after the result is built, and it propagates out of execAction.
		/// Subclasses can override this method.
		/// </summary>
		protected internal virtual CStructResu executeCall(string aTarget, CAckCallParameters aAckCallParameters)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECCALLS);
				cTraceBuffer.appendDescr(LIB_TARGET, new string[1] { aTarget });
				cTraceBuffer.appendDescr(LIB_NBDEFS, aAckCallParameters.size());
				cTraceBuffer.appendDescr(LIB_NBVALUES, aAckCallParameters.getNbValues());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CTraceBuffer dumpBuffer = new CTraceBuffer();
			dumpBuffer.appendDescr(LIB_TARGET, new string[1] { aTarget });
			aAckCallParameters.dumpInfosInTB(dumpBuffer);
			CStructResu result = new CStructResu(pTracer, CStructResu.X3TYP_CLOB, dumpBuffer.toString());
			if (String.instancehelper_equalsIgnoreCase("ERREUR", aTarget))
			{
				string message = "simulation d'erreur";
				throw new java.lang.Exception(message);
			}
			if (pTracer.isTraceDebugOn())
			{
				traceExecuteCall(result);
			}
			return result;
		}

		/// <summary>
		/// Stops both timers, then always returns four entries in fixed order: exception detail,
		/// total time, execution time, trace report. A flag that is off adds RESU_NULL, so
		/// positions never shift. Durations are sent as DCB text produced by Double.toString.
		/// </summary>
		public virtual ArrayList getDebugInfo(int aDebugFlag, string detailExcep, ITraceTimer aTimeExec, ITraceTimer aTimeTotal, string aReport)
		{
			aTimeTotal.stop();
			aTimeExec.stop();
			ArrayList arrayList = new ArrayList();
			if (isDebugFlagOn(aDebugFlag, EDebugFlag.detailExec))
			{
				arrayList.add(new CStructResu(pTracer, CStructResu.X3TYP_CLOB, detailExcep));
			}
			else
			{
				arrayList.add(CStructResu.RESU_NULL);
			}
			if (isDebugFlagOn(aDebugFlag, EDebugFlag.timeTotal))
			{
				arrayList.add(new CStructResu(pTracer, CStructResu.X3TYP_DCB, Double.toString(aTimeTotal.getDuration())));
			}
			else
			{
				arrayList.add(CStructResu.RESU_NULL);
			}
			if (isDebugFlagOn(aDebugFlag, EDebugFlag.timeExec))
			{
				arrayList.add(new CStructResu(pTracer, CStructResu.X3TYP_DCB, Double.toString(aTimeExec.getDuration())));
			}
			else
			{
				arrayList.add(CStructResu.RESU_NULL);
			}
			if (isDebugFlagOn(aDebugFlag, EDebugFlag.detailTrace))
			{
				arrayList.add(new CStructResu(pTracer, CStructResu.X3TYP_CLOB, aReport));
			}
			else
			{
				arrayList.add(CStructResu.RESU_NULL);
			}
			return arrayList;
		}

		protected internal virtual void traceExecuteCall(CStructResu aResu)
		{
			pTracer.trace(this, 9, buildtraceExecuteCall(aResu));
		}

		/// <summary>
		/// The buffer taken by popTraceBuffer is pushed back only after toString, so the returned
		/// text is captured before the buffer is returned.
		/// </summary>
		protected internal virtual string buildtraceExecuteCall(CStructResu aResu)
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_EXECCALLS);
			cTraceBuffer.appendDescr(LIB_RESU, aResu);
			string result = cTraceBuffer.toString();
			pTracer.pushTraceBuffer(cTraceBuffer);
			return result;
		}

		/// <summary>
		/// Returns 4 entries per definition when the configuration says ack-call args carry a type
		/// for the remote protocol number, otherwise 3. verifyExtendDefs uses this to check the
		/// table size.
		/// </summary>
		private int isDefWithTyp()
		{
			if (!CCommConfig.isAckCallArgsWithType(getLornetroConnServer().getRemoteProtocolNum()))
			{
				return 3;
			}
			return 4;
		}

		public CRunnerAckCall(ITracer aTracer, CSession aLornetroSession, int protocolVersion)
			: base(aTracer, aLornetroSession, buildId(1077))
		{
			this.protocolVersion = protocolVersion;
		}

		/// <summary>
		/// Older overload that starts its own total timer; otherwise it follows the same steps as
		/// the overload below.
		/// </summary>
		[System.Obsolete]
		public override bool execAction(CSegmentAction aSegmentAction)
		{
			traceExecAction(aSegmentAction);
			CTraceTimer timeTotal = new CTraceTimer();
			timeTotal.start();
			CTraceTimer timeExec = new CTraceTimer();
			ArrayList debugInfo = new ArrayList();
			// Keeps the lower of the session and remote protocol numbers, so the action definition
			// matches what both sides know.
			int protocolNum = getLornetroConnServer().getLornetroSession().getProtocolNum();
			if (protocolNum > getLornetroConnServer().getRemoteProtocolNum())
			{
				protocolNum = getLornetroConnServer().getRemoteProtocolNum();
			}
			CSegmentActionExtended segmentActionExtended = verifySegment(aSegmentAction);
			string target = verifytarget(segmentActionExtended);
			int debugFlag = getDebugFlagFromAction(segmentActionExtended, protocolNum);
			int[] shortsInArray = verifyExtendDefs(segmentActionExtended);
			CStructResu[] resusInArray = verifyExtendResus(segmentActionExtended);
			CAckCallParameters cAckCallParameters = new CAckCallParameters(pTracer, shortsInArray, resusInArray, debugFlag, protocolVersion);
			// The execution timer covers only executeCall, while the total timer also covers
			// validation and parameter building.
			timeExec.start();
			CStructResu resu = executeCall(target, cAckCallParameters);
			timeExec.stop();
			ArrayList modifiedParams = cAckCallParameters.getModifiedParams();
			// The exception-detail entry is empty on success; the report comes from the parameters
			// after the call ran.
			debugInfo = getDebugInfo(debugFlag, "", timeExec, timeTotal, cAckCallParameters.getAckCallReport());
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECA);
				cTraceBuffer.append("DEBUGINFO . ");
				Iterator iterator = debugInfo.iterator();
				while (iterator.hasNext())
				{
					CStructResu cStructResu = (CStructResu)iterator.next();
					cTraceBuffer.append(cStructResu.getValue());
				}
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Sends the result, the parameters changed by the call and the debug list in one
			// reply.
			getLornetroConnServer().writeNDRESULT(resu, modifiedParams, debugInfo);
			return true;
		}

		/// <summary>
		/// The total timer comes from the caller, and getDebugInfo stops it.
		/// </summary>
		public override bool execAction(CSegmentAction aSegmentAction, CTraceTimer aTimeTotal)
		{
			traceExecAction(aSegmentAction);
			CTraceTimer timeExec = new CTraceTimer();
			ArrayList debugInfo = new ArrayList();
			int protocolNum = getLornetroConnServer().getLornetroSession().getProtocolNum();
			if (protocolNum > getLornetroConnServer().getRemoteProtocolNum())
			{
				protocolNum = getLornetroConnServer().getRemoteProtocolNum();
			}
			CSegmentActionExtended segmentActionExtended = verifySegment(aSegmentAction);
			string target = verifytarget(segmentActionExtended);
			int debugFlag = getDebugFlagFromAction(segmentActionExtended, protocolNum);
			int[] shortsInArray = verifyExtendDefs(segmentActionExtended);
			CStructResu[] resusInArray = verifyExtendResus(segmentActionExtended);
			CAckCallParameters cAckCallParameters = new CAckCallParameters(pTracer, shortsInArray, resusInArray, debugFlag, protocolVersion);
			timeExec.start();
			CStructResu resu = executeCall(target, cAckCallParameters);
			timeExec.stop();
			ArrayList modifiedParams = cAckCallParameters.getModifiedParams();
			debugInfo = getDebugInfo(debugFlag, "", timeExec, aTimeTotal, cAckCallParameters.getAckCallReport());
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECA);
				cTraceBuffer.append("DEBUGINFO . ");
				Iterator iterator = debugInfo.iterator();
				while (iterator.hasNext())
				{
					CStructResu cStructResu = (CStructResu)iterator.next();
					cTraceBuffer.append(cStructResu.getValue());
				}
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			getLornetroConnServer().writeNDRESULT(resu, modifiedParams, debugInfo);
			return true;
		}

		/// <summary>
		/// Older error path: wraps any non-CCommException with the localized ack-call message under
		/// CANT_EXEC_ACTION and replies without a debug list.
		/// </summary>
		[System.Obsolete]
		public override void execOnRunError(System.Exception e)
		{
			if (!(e is CCommException))
			{
				string message = getLornetroSession().getLornetroSessionResources().getMessage("cant.execute.ackCall");
				e = new CCommException(CCommException.CANT_EXEC_ACTION, e, message);
			}
			pTracer.trace(this, e);
			pLornetroSession.getLornetroConnServer().writeNDRESULT(e);
		}

		/// <summary>
		/// Derives the debug flag again from the segment so the error reply can carry a debug list.
		/// If that fails, the flag stays 0. A failure that is not a CCommException wraps e, with
		/// the failure added as a complement. Otherwise e is sent unwrapped, even when it is not a
		/// CCommException.
		/// </summary>
		public override void execOnRunError(System.Exception e, CTraceTimer aTotalTime, CSegmentAction aSegmentAction)
		{
			int debugFlag = 0;
			try
			{
				int protocolNum = getLornetroConnServer().getLornetroSession().getProtocolNum();
				if (protocolNum > getLornetroConnServer().getRemoteProtocolNum())
				{
					protocolNum = getLornetroConnServer().getRemoteProtocolNum();
				}
				CSegmentActionExtended segmentActionExtended = verifySegment(aSegmentAction);
				debugFlag = getDebugFlagFromAction(segmentActionExtended, protocolNum);
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (!(ex is CCommException))
				{
					string message = getLornetroSession().getLornetroSessionResources().getMessage("cant.execute.ackCall");
					CCommException ackCallException = new CCommException(CCommException.CANT_EXEC_ACTION, e, message);
					ackCallException.addComplement(new CCommException(CCommException.CANT_EXEC_ACTION, ex, message));
					e = ackCallException;
				}
			}
			pTracer.trace(this, e);
			StringWriter stringWriter = new StringWriter();
			PrintWriter s = new PrintWriter(stringWriter);
			// The printed stack trace becomes the detailTrace report, and the exception message
			// becomes the detailExec entry.
			Throwable.instancehelper_printStackTrace(e, s);
			// The same timer is passed as both the execution and the total timer, so both duration
			// entries report the same time.
			ArrayList debugInfo = getDebugInfo(debugFlag, Throwable.instancehelper_getMessage(e), aTotalTime, aTotalTime, stringWriter.toString());
			pLornetroSession.getLornetroConnServer().writeNDRESULT(e, debugInfo);
		}
	}
}
