/*
 * Base for requests that run a server program and carry a server status. The status is kept in
 * pServerStatus and mirrored onto the reply on each change; it starts at -1 and is reset to -1 by
 * razServerStatus. Subclasses build their call by first running initDefAction, which reads the
 * argument and extension counts for protocol action 1077 of the remote side. They then run
 * initArgs and initExtends, which fill only as many slots as those counts allow. validReply
 * rejects replies that carry no program result and collects any server messages or opened window
 * into the exception text.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public abstract class CPoolRequestServer : CPoolRequest
	{
		/// <summary>
		/// Starts true in every constructor. It is copied onto the reply each time getPoolReply is
		/// called, not when setAuthorized runs.
		/// </summary>
		private bool authorized;

		internal const int OK_0 = 0;

		internal const int OK_1 = 1;

		internal const int OK_7 = 7;

		internal const int OK_6 = 6;

		internal const int OK_8 = 8;

		internal const int OK_9 = 9;

		/// <summary>
		/// -1 means no status has been received yet; setServerStatus keeps this field in step with
		/// the reply.
		/// </summary>
		private int pServerStatus;

		protected internal int pSizeArg;

		protected internal int pSizeExtend;

		[LineNumberTable(new byte[]

		{
			159, 132, 162, 109, 109
		})]
		public override CLornetroPoolReply getPoolReply()
		{
			// The cast requires the reply to be of the pool reply type, and a null reply throws at
			// the setAutorized call.
			CLornetroPoolReply lornetroPoolReply = (CLornetroPoolReply)getReply();
			lornetroPoolReply.setAutorized(authorized);
			return lornetroPoolReply;
		}

		[LineNumberTable(new byte[]

		{
			159, 88, 130, 136, 111
		})]
		internal virtual void setServerStatus(int aStatus)
		{
			// This goes through getPoolReply, so any call to it, including the one via
			// razServerStatus in buildAckCall, needs the reply object to exist already.
			pServerStatus = aStatus;
			getPoolReply().setServerStatus(aStatus);
		}

		[LineNumberTable(new byte[]

		{
			159, 134, 129, 67, 104
		})]
		public virtual void setAuthorized(bool aBool)
		{
			authorized = aBool;
		}

		[LineNumberTable(37)]
		public virtual bool isAuthorized()
		{
			return authorized;
		}

		[LineNumberTable(new byte[]

		{
			159, 118, 130, 238, 159, 189, 232, 115, 136, 136,
			232, 78
		})]
		[Signature("(Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;Ljava/lang/String;Ljava/lang/String;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestServer(CPoolObjectBase aPoolEntries, string aRequestId, string aSpgmId, ArrayList aLornetroActionArgs)
			: base(aPoolEntries, aRequestId, aSpgmId, aLornetroActionArgs)
		{
			authorized = true;
			pServerStatus = -1;
			pSizeArg = 0;
			pSizeExtend = 0;
		}

		[LineNumberTable(new byte[]

		{
			159, 114, 66, 240, 159, 175, 232, 115, 136, 136,
			232, 91
		})]
		[Signature("(Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;Ljava/lang/String;Ljava/lang/String;Ljava/util/ArrayList<Ljava/lang/Object;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestServer(CPoolObjectBase aPoolEntries, string aRequestId, string aSpgmId, ArrayList aLornetroActionArgs, int aDebugFlag)
			: base(aPoolEntries, aRequestId, aSpgmId, aLornetroActionArgs, aDebugFlag)
		{
			authorized = true;
			pServerStatus = -1;
			pSizeArg = 0;
			pSizeExtend = 0;
		}

		[LineNumberTable(new byte[]

		{
			159, 110, 66, 244, 159, 159, 232, 115, 136, 136,
			232, 107
		})]
		[Signature("(Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestServer(CPoolObjectBase aFather, string aRequestId, string aSpgmId, string aUserId, string aUserPass, string aLang, ArrayList aLornetroActionArgs)
			: base(aFather, aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs)
		{
			authorized = true;
			pServerStatus = -1;
			pSizeArg = 0;
			pSizeExtend = 0;
		}

		[LineNumberTable(136)]
		internal virtual int getServerStatus()
		{
			return pServerStatus;
		}

		[LineNumberTable(146)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isServerStatusNormal()
		{
			return CLornetroPoolReply.isServerStatusNormal(pServerStatus);
		}

		[LineNumberTable(155)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isServerStatusNormal(int aServerStatus)
		{
			return CLornetroPoolReply.isServerStatusNormal(aServerStatus);
		}

		[LineNumberTable(165)]
		internal virtual bool isServerStatus(int aStatus)
		{
			return pServerStatus == aStatus;
		}

		[LineNumberTable(new byte[]

		{
			159, 100, 130, 114, 127, 7, 159, 7
		})]
		public virtual void initDefAction()
		{
			// The counts depend on the remote side's protocol number, so the same request can
			// build lists of different lengths for different remote protocols.
			int remoteProtocolNum = getEntry().getPoolClient().getRemoteProtocolNum();
			pSizeArg = CProtocolDefs.getProtocoleDefs().getProtocolDef(remoteProtocolNum).findAction(1077).getDefinitionArgs().size();
			pSizeExtend = CProtocolDefs.getProtocoleDefs().getProtocolDef(remoteProtocolNum).findAction(1077).getDefinitionExtends().size();
		}

		[LineNumberTable(182)]
		internal virtual bool isServerStatusValid()
		{
			return CLornetroPoolReply.isServerStatusValid(pServerStatus);
		}

		[LineNumberTable(192)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isServerStatusValid(int aServerStatus)
		{
			return CLornetroPoolReply.isServerStatusValid(aServerStatus);
		}

		[LineNumberTable(202)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isServerStatusAbnormal()
		{
			return CLornetroPoolReply.isServerStatusAbnormal(pServerStatus);
		}

		[LineNumberTable(new byte[]

		{
			159, 90, 66, 106
		})]
		internal virtual void razServerStatus()
		{
			setServerStatus(-1);
		}

		[LineNumberTable(231)]
		internal virtual string serverStatusToString(int aStatus)
		{
			return getPoolResources().getLabel("status.spgm." + aStatus);
		}

		[LineNumberTable(new byte[]

		{
			159, 83, 98, 103, 99, 110, 147, 110, 142, 110,
			147
		})]
		[Signature("()Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		protected internal virtual ArrayList initArgs()
		{
			ArrayList args = new ArrayList();
			// The post-increment compares before adding one, so slot i is filled only when
			// pSizeArg > i. For example, pSizeArg 2 gives the level-zero structure and the program
			// id but no debug flag, pSizeArg 0 gives an empty list, and any value above 3 still
			// yields three entries.
			int argIdx = 0;
			if (pSizeArg > argIdx++)
			{
				args.add(CStructIst.getLevelZeroStructIst(getTracer()));
			}
			if (pSizeArg > argIdx++)
			{
				args.add(getSpgmId());
			}
			if (pSizeArg > argIdx++)
			{
				args.add(Integer.valueOf(pDebugFlag));
			}
			return args;
		}

		[LineNumberTable(new byte[]

		{
			159, 79, 98, 103, 99, 110, 137, 110, 137
		})]
		[Signature("(Ljava/util/ArrayList<Ljava/lang/Short;>;Ljava/util/ArrayList<Ljava/lang/Object;>;)Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		protected internal virtual ArrayList initExtends(ArrayList aParamDefs, ArrayList aParamValue)
		{
			ArrayList extendList = new ArrayList();
			// Same scheme as initArgs: pSizeExtend 1 adds only the definitions, 2 or more adds the
			// definitions and then the values, and 0 adds nothing.
			int extendIdx = 0;
			if (pSizeExtend > extendIdx++)
			{
				extendList.add(aParamDefs);
			}
			if (pSizeExtend > extendIdx++)
			{
				extendList.add(aParamValue);
			}
			return extendList;
		}

		[LineNumberTable(new byte[]

		{
			159, 74, 130, 104, 109, 142, 103, 109, 141, 167,
			103, 110, 152, 110, 105, 138, 159, 27, 118, 159,
			3, 127, 11, 143
		})]
		internal override int validReply()
		{
			// The base check runs first. Subclasses call this method before reading their
			// parameters, so a reply with no program result fails here rather than in their status
			// switch.
			base.validReply();
			bool hasSpgmResult = getPoolReply().hasSpgmResult();
			if (this.pTracer.isTraceDebugOn())
			{
				StringBuilder stringBuilder = new StringBuilder();
				CStringFacilities.addInStringDescr(stringBuilder, "HasSpgmResult", hasSpgmResult);
				traceValidReply("validReply_Server", stringBuilder);
			}
			if (!hasSpgmResult)
			{
				// The exception text gathers, in order, the server messages, then a line about the
				// last pushed window, and only if both are empty, the target description.
				StringBuilder stringBuilder = new StringBuilder();
				if (getPoolReply().hasMessages())
				{
					stringBuilder.append(getPoolReply().getMessages().getAllMess());
				}
				if (getPoolReply().hasPushedWindow())
				{
					if (stringBuilder.length() != 0)
					{
						stringBuilder.append('\n');
					}
					stringBuilder.append(getPoolResources().getMessage("error.open.win", new object[]
					{
						getSpgmId(),
						getPoolReply().getLastPushedWindow().getId()
					}));
				}
				if (stringBuilder.length() == 0 && getPoolReply().getTargetIst() != null)
				{
					stringBuilder.append("AdxId returned by X3 server").append('\n').append(getPoolReply().getTargetIst().toStringDescr());
				}
				throw new CCommException(CCommException.REPLY_KO, getPoolResources().getMessage("error.no.ndresult", new object[]
				{
					getSpgmId(),
					stringBuilder.toString()
				}));
			}
			// 1 is returned only when a program result exists; subclasses add their own status
			// checks on top.
			return 1;
		}
	}
}
