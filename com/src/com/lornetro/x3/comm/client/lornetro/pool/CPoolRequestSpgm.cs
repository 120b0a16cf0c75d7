/*
 * Builds and checks the calls that run a server program through the pool, adding flush and
 * context-change calls as the server's replies require. getAckCalls creates a fresh call list and
 * fills it through buildAckCalls. validReply must run after that, because it traces that same list
 * and may append retry calls to it. A reply status of 7 flags a resign and rebuilds the calls
 * once, status 6 marks the entries as failed, and other abnormal statuses add a single flush call;
 * a repeat resign or flush throws. ETypeCtx selects which context-change request is built.
 */
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	using CLornetroSpgmResult = com.lornetro.x3.comm.client.lornetro.CLornetroSpgmResult;
	using CStructParam = com.lornetro.x3.comm.protocol.CStructParam;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using java.lang;
	using java.util;
	using Modifiers = IKVM.Attributes.Modifiers;
	using HideFromJavaAttribute = IKVM.Attributes.HideFromJavaAttribute;
	using InnerClassAttribute = IKVM.Attributes.InnerClassAttribute;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

	public class CPoolRequestSpgm : CPoolRequestServer
	{
		internal const int IDX_OK = 0;
		internal const string LIB_METHOD_MUSTRESIGN = "mustResign";
		internal const string LIB_METHOD_VALIDREPLY = "validReply";
		internal const string LIB_MUSTRESIGN = "MustResign";

		/// <summary>
		/// Spgm ids starting with this prefix, together with non-null action args, mark a wrapper
		/// call whose reply carries its own status parameter.
		/// </summary>
		private const string WS_WRAPPER_PREFIX = "WJ";

		/// <summary>
		/// Fixed in the constructor by calcIsWsWrapper; decides whether readReplyTblPrams reads the
		/// status from the reply or sets it to 1.
		/// </summary>
		private bool pIsWsWrapper = false;

		/// <summary>
		/// Set by setMustResign after a status-7 reply; while it is set, a further status 7 throws
		/// instead of retrying.
		/// </summary>
		private bool pMustResign = false;

		/// <summary>
		/// Counts flush calls added by validReply; once it is above zero, a further abnormal status
		/// throws rather than flushing again.
		/// </summary>
		private int pNbFlushAdx = 0;

		/// <summary>
		/// Created by getAckCalls and reused by validReply, which traces its size and appends retry
		/// calls to it, so getAckCalls must run first.
		/// </summary>
		private CPoolAckCalls pPoolAckCalls;

		/// <summary>
		/// Chooses which change-context request buildAckCalls builds.
		/// </summary>
		private CPoolRequestSpgm.ETypeCtx pTypeChangeCtx;

		internal CPoolRequestSpgm(CPoolObjectBase aFather, CPoolRequestSpgm.ETypeCtx aTypeChangeCtx, string aRequestId, string aSpgmId, string aUserId, string aUserPass, string aLang, ArrayList aLornetroActionArgs) : base(aFather, aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs)
		{
			pIsWsWrapper = false;
			pMustResign = false;
			pNbFlushAdx = 0;
			pTypeChangeCtx = null;
			this.pIsWsWrapper = calcIsWsWrapper(aSpgmId, aLornetroActionArgs);
			this.pTypeChangeCtx = aTypeChangeCtx;
		}

		/// <summary>
		/// Same as the constructor above, but the context type is always X3.
		/// </summary>
		[global::System.Obsolete]
		internal CPoolRequestSpgm(CPoolObjectBase aFather, string aRequestId, string aSpgmId, string aUserId, string aUserPass, string aLang, ArrayList aLornetroActionArgs) : base(aFather, aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs)
		{
			pIsWsWrapper = false;
			pMustResign = false;
			pNbFlushAdx = 0;
			pTypeChangeCtx = null;
			this.pIsWsWrapper = calcIsWsWrapper(aSpgmId, aLornetroActionArgs);
			this.pTypeChangeCtx = CPoolRequestSpgm.ETypeCtx.X3;
		}

		private bool calcIsWsWrapper(string aSpgmId, ArrayList aLornetroActionArgs)
		{
			// Example: "WJ01" with non-null args gives true, while "WJ01" with null args or "SP01"
			// with any args gives false.
			bool wIsWsWrapper = aSpgmId != null && aSpgmId.StartsWith(WS_WRAPPER_PREFIX);
			if (!wIsWsWrapper)
			{
				return false;
			}
			if (aLornetroActionArgs != null)
			{
				return true;
			}
			return false;
		}

		internal virtual bool mustResign()
		{
			// Traces only when the flag is set and level 9 passes the filter, so a false result is
			// never traced.
			if (pMustResign && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer wBuffer = pTracer.popTraceBuffer();
				wBuffer.appendMethodName(LIB_METHOD_MUSTRESIGN);
				wBuffer.appendDescr(LIB_MUSTRESIGN, pMustResign);
				pTracer.trace(this, 9, wBuffer);
				pTracer.pushTraceBuffer(wBuffer);
			}
			return pMustResign;
		}

		/// <exception cref="CCommException"></exception>
		internal virtual CPoolAckCalls buildAckCalls(CPoolAckCalls aPoolAckCalls)
		{
			// For SDATADEV a flush call is added first, ahead of any context change and the
			// request itself.
			if (pTypeChangeCtx != null && pTypeChangeCtx == CPoolRequestSpgm.ETypeCtx.SDATADEV)
			{
				CPoolRequestFlushAdx wCPoolRequestFlushAdx = new CPoolRequestFlushAdx(pFather, base.getId());
				wCPoolRequestFlushAdx.setEntry(getEntry());
				getTracer().trace(this, "CALL for SData FluxAdx");
				aPoolAckCalls.addLILO(wCPoolRequestFlushAdx.buildAckCall());
			}
			// This check runs after the SDATADEV flush call was added, so when it throws,
			// aPoolAckCalls may already hold that call.
			if (base.getEntry().getICommClient() is CPoolClientSafeV2 && !isSsoXtend())
			{
				throw new CCommException(-1, "can't execute the soap request, please use syracuse soap web-service");
			}

			// A context-change call is added before the request when a resign was flagged by a
			// status-7 reply or when mustChangeContextOfEntry reports it.
			if (mustResign() || mustChangeContextOfEntry())
			{
				CPoolRequestChangeCtx wChangeCtx = null;
				if (pTypeChangeCtx == CPoolRequestSpgm.ETypeCtx.X3)
				{
					// For X3, CPoolClientSafeV2 clients get the Xtend request, which is given no
					// password; all other clients get the standard one.
					if (base.getEntry().getICommClient() is CPoolClientSafeV2)
					{
						wChangeCtx = new CPoolRequestChangeCtxXtend(pFather, getSubId(), getUserId(), getLanguage(), isAnonymousResquest());
					}
					else
					{
						wChangeCtx = new CPoolRequestChangeCtxStd(pFather, getSubId(), getUserId(), getUserPass(), getLanguage(), isAnonymousResquest());
					}
				}
				else if (pTypeChangeCtx == CPoolRequestSpgm.ETypeCtx.SDATA || pTypeChangeCtx == CPoolRequestSpgm.ETypeCtx.SDATADEV || pTypeChangeCtx == ETypeCtx.SDATASYNC)
				{
					string wUser = getUserId();
					string wUserId = "";
					string wConnectString = "";
					int wSyncFlag = 0;
					// Only SDATASYNC sets the sync flag to 1; SDATA and SDATADEV pass 0.
					if (pTypeChangeCtx == ETypeCtx.SDATASYNC)
					{
						wSyncFlag = 1;
					}
					string wConnectMode = "";

					// A user id such as "u1;c1" splits into id "u1" and connect string "c1", and
					// any part after a second ';' is dropped; an id without ';' is used whole with
					// an empty connect string.
					if(wUser.Contains(";"))
					{
						string[] wTabUser = wUser.Split(';');
						wUserId = wTabUser[0];
						if (wTabUser.Length > 1)
						{
							wConnectString = wTabUser[1];
						}
					}
					else
					{
						wUserId = getUserId();
					}

					wConnectMode = "Email";
					wChangeCtx = new CPoolRequestChangeCtxSD(this, pFather, getSubId(), wUserId, getUserPass(), getLanguage(), isAnonymousResquest(), wSyncFlag, wConnectMode, wConnectString);
				}
				wChangeCtx.setEntry(getEntry());
				aPoolAckCalls.addLILO(wChangeCtx.buildAckCall());
			}
			// The request's own call comes last, after any flush and change-context calls.
			aPoolAckCalls.addLILO(buildAckCall());
			return aPoolAckCalls;
		}

		[LineNumberTable(227)]
		internal virtual bool isWsWrapper()
		{
			return pIsWsWrapper;
		}

		/// <exception cref="CCommException"></exception>
		private void setServerStatus(CStructParam aStructParam)
		{
			// The status is read from the result of the given structure; an invalid value throws
			// with the raw value before the base status is changed.
			int wServerStatus = aStructParam.getResu().getIntValue();
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer wBuffer = pTracer.popTraceBuffer();
				wBuffer.appendMethodName(LIB_METHOD_SETSTATUS);
				wBuffer.appendDescr(LIB_STATUS, wServerStatus);
				pTracer.trace(this, 9, wBuffer);
				pTracer.pushTraceBuffer(wBuffer);
			}
			if (!isServerStatusValid(wServerStatus))
			{
				throw buildInvalidReturnCodeException(getSpgmId(), aStructParam.getValue());
			}
			base.setServerStatus(wServerStatus);
		}

		/// <exception cref="CCommException"></exception>
		private int readReplyTblPrams(ArrayList wReplyTblParam)
		{
			int wNbStruct = wReplyTblParam.size();
			// Non-wrapper replies are given status 1 directly; for wrappers the status comes from
			// the first structure numbered 0.
			if (!isWsWrapper())
			{
				base.setServerStatus(1);
			}
			else
			{
				for (int wIdx = 0; wIdx < wNbStruct; wIdx++)
				{
					CStructParam wStructParam = (CStructParam)wReplyTblParam.get(wIdx);
					if (wStructParam.getParamNum() != 0)
					{
						continue;
					}
					setServerStatus(wStructParam);
					// Setting the index to the count ends the loop, so only the first structure
					// numbered 0 is used; if there is none, the status is left unchanged.
					wIdx = wNbStruct;
				}
			}
			return wNbStruct;
		}

		[LineNumberTable(new byte[] {159, 69, 98, 104})]
		internal virtual void setMustResign()
		{
			pMustResign = true;
		}

		/// <exception cref="CCommException"></exception>
		[LineNumberTable(new byte[]
			{
				159, 88, 98, 119
			})]
		internal override CPoolAckCalls getAckCalls()
		{
			pPoolAckCalls = new CPoolAckCalls(pFather);
			return buildAckCalls(pPoolAckCalls);
		}

		/// <exception cref="CCommException"></exception>
		[LineNumberTable(new byte[]
			{
				159, 57, 130, 136, 173, 142, 168, 142, 103, 109, 114, 
				109, 119, 205, 132, 186, 138, 147, 201, 238, 70, 172, 
				170, 137, 127, 17, 208, 167, 211, 234, 70, 115, 154, 
				230, 70, 138, 127, 17, 240, 69, 121, 110, 147, 104, 
				175, 170, 146, 227, 69, 250, 70
			})]
		internal override int validReply()
		{
			// The base check runs first, and the status is read from the reply parameters before
			// the error flag is looked at.
			base.validReply();
			CLornetroSpgmResult wCLornetroSpgmResult = base.getPoolReply().getLornetroSpgmResult();
			int wNbParams = readReplyTblPrams(wCLornetroSpgmResult.getTblParam());
			bool wHasErr = wCLornetroSpgmResult.hasErr();
			if (pTracer.isTraceDebugOn())
			{
				StringBuilder wStringBuilder = new StringBuilder();
				CStringFacilities.addInStringDescr(wStringBuilder, "NbParams", wNbParams);
				CStringFacilities.addInStringDescr(wStringBuilder, "ServerStatus()", getServerStatus());
				CStringFacilities.addInStringDescr(wStringBuilder, "HasErrr", wHasErr);
				CStringFacilities.addInStringDescr(wStringBuilder, "NbAckCalls", pPoolAckCalls.size());
				traceValidReply("validReply_Spgm", wStringBuilder);
			}
			if (wHasErr)
			{
				CCommException wException = new CCommException(CCommException.REPLY_KO, base.getPoolReply().getLornetroSpgmResult().getErrDescr());
				// Only a status of -1 also marks all entries as failed; either way the exception
				// is thrown.
				if (base.getServerStatus() == -1)
				{
					getEntry().getEntries().setOnError(wException);
				}
				throw wException;
			}
			if (isServerStatusNormal())
			{
			}
			else if (isServerStatusAbnormal())
			{
				// Status 7 resigns once: rebuilding into the same list appends a change-context
				// call and the request again, because the flag is now set. A second status 7
				// throws.
				if (isServerStatus(7))
				{
					if (mustResign())
					{
						string wErrMsg = getPoolResources().getMessage("error.already.resign.entry", new object[]
							{
								SPGMID_CHANGECTX, base.serverStatusToString(base.getServerStatus())
							});
						throw new CCommException(CCommException.REPLY_KO, wErrMsg);
					}
					setMustResign();
					buildAckCalls(pPoolAckCalls);
				}
				else if (isServerStatus(6))
				{
					// Status 6 marks the entries as failed without throwing, so the status is
					// still returned to the caller.
					string wErrMsg = getPoolResources().getMessage("error.sgbd.closed");
					CCommException wSGBDCloseEx = new CCommException(CCommException.WS_SGBD_CLOSED, wErrMsg);
					getEntry().getEntries().setOnError(wSGBDCloseEx);
				}
				else
				{
					// Any other abnormal status gets at most one flush per request, and the next
					// one throws.
					if (pNbFlushAdx > 0)
					{
						string wErrMsg = getPoolResources().getMessage("error.already.flush.adx", new object[]
							{
								SPGMID_FLUSHADX, base.serverStatusToString(base.getServerStatus())
							});
						throw new CCommException(CCommException.REPLY_KO, wErrMsg);
					}
					CPoolRequestFlushAdx wCPoolRequestFlushAdx = new CPoolRequestFlushAdx(pFather, getSubId());
					wCPoolRequestFlushAdx.setEntry(getEntry());
					pPoolAckCalls.addLILO(wCPoolRequestFlushAdx.buildAckCall());
					setFlushAdx();
					pNbFlushAdx++;
					// Status 8 also queues the request again after the flush; other statuses get
					// only the flush.
					if (isServerStatus(8))
					{
						pPoolAckCalls.addLILO(buildAckCall());
					}
				}
			}
			else
			{
				// A status that is neither normal nor abnormal throws, carrying the parameter
				// count for diagnosis.
				throw buildNoResultException(getSpgmId(), base.getServerStatus(), wNbParams);
			}
			return base.getServerStatus();
		}

		[global::System.Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		public sealed class ETypeCtx : Enum
		{
			internal static CPoolRequestSpgm.ETypeCtx pSData;

			internal static CPoolRequestSpgm.ETypeCtx pSDataDev;

			internal static CPoolRequestSpgm.ETypeCtx pSDataSync;

			internal static CPoolRequestSpgm.ETypeCtx pX3;

			private static CPoolRequestSpgm.ETypeCtx[] pValues;

			public static CPoolRequestSpgm.ETypeCtx SDATA
			{
				[HideFromJava]
				get
				{
					return CPoolRequestSpgm.ETypeCtx.pSData;
				}
			}

			public static CPoolRequestSpgm.ETypeCtx SDATADEV
			{
				[HideFromJava]
				get
				{
					return CPoolRequestSpgm.ETypeCtx.pSDataDev;
				}
			}

			public static CPoolRequestSpgm.ETypeCtx SDATASYNC
			{
				[HideFromJava]
				get
				{
					return CPoolRequestSpgm.ETypeCtx.pSDataSync;
				}
			}

			public static CPoolRequestSpgm.ETypeCtx X3
			{
				[HideFromJava]
				get
				{
					return CPoolRequestSpgm.ETypeCtx.pX3;
				}
			}

			[LineNumberTable((ushort)31)]
			private ETypeCtx(string aEnumName, int aOrdinal) : base(aEnumName, aOrdinal)
			{
			}

			[LineNumberTable((ushort)31)]
			public static CPoolRequestSpgm.ETypeCtx[] values()
			{
				// Returns a copy, so callers cannot change the shared array.
				return (CPoolRequestSpgm.ETypeCtx[])CPoolRequestSpgm.ETypeCtx.pValues.Clone();
			}

			[LineNumberTable((ushort)31)]
			public static CPoolRequestSpgm.ETypeCtx valueOf(string name)
			{
				// Looks up a constant by its exact name, such as "SDATA".
				return (CPoolRequestSpgm.ETypeCtx)Enum.valueOf(ikvm.@internal.ClassLiteral<CPoolRequestSpgm.ETypeCtx>.Value, name);
			}

			[LineNumberTable(new byte[]
				{
					159, 134, 66, 63, 34
				})]
			static ETypeCtx()
			{
				pSData = new CPoolRequestSpgm.ETypeCtx("SDATA", 0);
				pSDataDev = new CPoolRequestSpgm.ETypeCtx("SDATADEV", 1);
				pSDataSync = new CPoolRequestSpgm.ETypeCtx("SDATASYNC", 2);
				pX3 = new CPoolRequestSpgm.ETypeCtx("X3", 3);
				pValues = new CPoolRequestSpgm.ETypeCtx[]
					{
						CPoolRequestSpgm.ETypeCtx.pSData, CPoolRequestSpgm.ETypeCtx.pSDataDev, CPoolRequestSpgm.ETypeCtx.pSDataSync, CPoolRequestSpgm.ETypeCtx.pX3
					};
			}
		}
	}
}
