/*
 * Handles the server's replies to one client request: each incoming segment is checked, routed by
 * its node id to a handler, and recorded once accepted. The handlers read the node's arguments and
 * extensions and record the results (messages, target instance, windows, exec parameters, session
 * closing) on the CLornetroReply held in pLornetroReply. Some handlers also write an automatic
 * reply segment back through pCommClient before returning. The silent flag, the action id and the
 * client's session settings decide whether a message box is answered automatically. Protocol
 * errors and send failures surface as CCommException, built with texts from the client's
 * resources.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
	using System;
	using System.Diagnostics;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using CCommRequestSeg = com.lornetro.x3.comm.util.CCommRequestSeg;
	using ILornetroClient = evtarix.x3.comm.protocol.client.ILornetroClient;
	using ILornetroRequest = evtarix.x3.comm.protocol.client.ILornetroRequest;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using ArrayList = java.util.ArrayList;

	public class CLornetroRequest : CCommRequestSeg, ILornetroRequest
	{
		/// <summary>
		/// DESCR_ALL_MESS, DESCR_FULL, DESCR_MESS_R, DESCR_MESS_S and DESCR_MINI are public
		/// description codes; DESCR_FULL and DESCR_MESS_S share the value 2, and DESCR_MINI and
		/// DESCR_MESS_R share 1.
		/// </summary>
		public const int DESCR_ALL_MESS = 3;

		public const int DESCR_FULL = 2;

		public const int DESCR_MESS_R = 1;

		public const int DESCR_MESS_S = 2;

		public const int DESCR_MINI = 1;

		internal const string DURATION_LIB = "total;init;send;wait;waitFirstSeg;sigmaWaitSegs;decode;lengthMessS;lengthMessR;";

		/// <summary>
		/// The LIB_ strings are labels and method names written into trace buffers; they are not
		/// sent to the server.
		/// </summary>
		protected internal const string LIB_ACTION = "Action";

		protected internal const string LIB_DURATIONS = "durations";

		protected internal const string LIB_HATS = "hasActionToSend";

		protected internal const string LIB_IS_SEGNODE = "isSegNode";

		internal const string LIB_IST = "Ist";

		protected internal const string LIB_LEVEL_LISTNER = "Request_Level";

		protected internal const string LIB_LEVEL_NODE = "NodeLevel";

		protected internal const string LIB_MESS_REPLY_AUTO = "ReplyAuto";

		protected internal const string LIB_MESS_TEXT = "MessText";

		protected internal const string LIB_MESS_TITRE = "TypeMess";

		protected internal const string LIB_MESS_TYP = "MessType";

		protected internal const string LIB_MESS_TYPBOX = "TypeBox";

		protected internal const string LIB_METHOD_BUILD_EXCEP = "buildRequestException";

		protected internal const string LIB_METHOD_EXECREQUEST = "execRequest";

		protected internal const string LIB_METHOD_LISTEN = "listenSegment";

		protected internal const string LIB_METHOD_LISTEN_NDRESULT = "listenNodeNDRESULT";

		protected internal const string LIB_METHOD_LISTENND_CLT = "listenNodeND_CLT";

		protected internal const string LIB_METHOD_LISTENND_ICL = "listenNodeND_ICL";

		protected internal const string LIB_METHOD_LISTENND_REB = "listenNodeND_REB";

		internal const string LIB_METHOD_LN_NDEXECI = "listenNodeNDEXECI";

		internal const string LIB_METHOD_LNEP = "listenNodeNDEXECIParams";

		internal const string LIB_METHODID = "wMethodId";

		internal const string LIB_NBR = "NbResus";

		internal const string LIB_NBS = "NbShorts";

		protected internal const string LIB_NOT_SEGNODE = "isNotASegNode";

		protected internal const string LIB_NOT_SEGNODE_LEVELREQ = " IsNotASegNodeRequestLevel";

		protected internal const string LIB_REQUEST = "request";

		protected internal const string LIB_SEGMENTDEF = "SegmentDef:";

		protected internal const string LIB_SERVER_WANT_CLOSE = "isServerWantToClose";

		internal const string LIB_SILENT = "silent";

		internal const string LIB_TID = "TypeInDefs";

		/// <summary>
		/// The OU_ codes are the box types read from the first argument of a message-box node.
		/// listenNodeNDOBOXI maps them to a message type and a default button, and typeBoxToString
		/// names them.
		/// </summary>
		protected internal const int OU_BAV = 11;

		protected internal const int OU_BEN = 15;

		protected internal const int OU_BER = 10;

		protected internal const int OU_BIF = 14;

		protected internal const int OU_BQU = 12;

		protected internal const int OU_BSE = 13;

		/// <summary>
		/// Typed copy of the client passed to the base constructor, so handlers can call client
		/// members without casting getExtremite().
		/// </summary>
		protected internal ILornetroClient pLornetroClient;

		protected internal CLornetroReply pLornetroReply;

		/// <summary>
		/// When set, every message box received for this request is answered automatically (see
		/// listenNodeNDOBOXI).
		/// </summary>
		private bool pSilentRequest = false;

		public CLornetroRequest(ILornetroClient aLornetroClient, CLornetroReply aLornetroReply) : base(aLornetroClient, aLornetroReply, null)
		{
			this.pLornetroClient = aLornetroClient;
			this.pLornetroReply = aLornetroReply;
		}

		public CLornetroRequest(ILornetroClient aLornetroClient, CLornetroReply aLornetroReply, ArrayList aParams) : base(aLornetroClient, aLornetroReply, aParams)
		{
			this.pLornetroClient = aLornetroClient;
			this.pLornetroReply = aLornetroReply;
		}

		public virtual CLornetroClient getLornetroClient()
		{
			// Casts the base endpoint, so this throws InvalidCastException if the request was
			// built with another ILornetroClient implementation.
			return (CLornetroClient)this.getExtremite();
		}

		public virtual CLornetroReply getLornetroReply()
		{
			return (CLornetroReply)this.getReply();
		}

		public virtual bool isActionToQuit()
		{
			// True only when an action segment is pending and that action reports itself as a
			// quit. The cast assumes the pending segment is a CSegmentAction.
			return (hasSegmentActionToSend() && ((com.lornetro.x3.comm.protocol.CSegmentAction)this.pSegmentToSend).isActionToQuit());
		}

		internal virtual bool isSilentRequest()
		{
			return this.pSilentRequest;
		}

		internal virtual bool isActionConnect()
		{
			// Compares the action id with 1. listenNodeNDOBOXI and listenNodeND_CLT use this
			// check.
			return this.getActionId() == 1;
		}

		protected internal override CCommException buildRequestException()
		{
			// The message text carries the action id, and the exception memorized earlier during
			// the exchange is attached as its cause.
			string msg = this.getLornetroClient().getLornetroResources().getMessage("excep.memo.in.request", this.getActionIdInString());
			return new CCommException(CCommException.REQ_ERROR, (Exception)this.getMemorizedException(), msg);
		}

		/// <summary>
		/// Writes a one-byte reply segment for the given node. It returns true on success and
		/// throws otherwise, so callers can return its result directly.
		/// </summary>
		protected internal virtual bool sendReplyBinByte(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode, byte aValue)
		{
			byte valueIn = aValue;
			com.lornetro.x3.comm.protocol.CSegmentReplyBinByte reply = new com.lornetro.x3.comm.protocol.CSegmentReplyBinByte(this.pTracer, true, valueIn);
			try
			{
				this.pCommClient.writeSegment(reply, false);
				// The node is marked auto-replied only after the write succeeded.
				aSegmentNode.setAutoReplied();
			}
			catch (Exception e)
			{
				// Any write failure marks the server as disconnected before rethrowing as
				// CANT_SEND. The message names ND_ICL, the only caller shown.
				this.pLornetroClient.setServerNotConnected();
				string msg = this.pLornetroClient.getLornetroResources().getMessage("cant.send.automatic.node.reply", "ND_ICL");
				throw new CCommException(CCommException.CANT_SEND, e, msg);
			}
			return true;
		}

		/// <summary>
		/// Walks the node definition's arguments in order and reads the value at the same position
		/// from the segment. Example: types [128, 96, 64] give [ist, string, int].
		/// </summary>
		private ArrayList addCurrentArgs(com.lornetro.x3.comm.protocol.defs.CDefNode aDefNode, com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			Debug.Assert(null != aDefNode && aDefNode.getDefinitionArgs().size() > 0, "node definition null value");
			ArrayList values = new ArrayList();
			int idx = 0;
			java.util.Iterator it = aDefNode.getDefinitionArgs().iterator();
			while (it.hasNext())
			{
				com.lornetro.x3.comm.protocol.defs.CDefNodeArg nodeArgDef = (com.lornetro.x3.comm.protocol.defs.CDefNodeArg)it.next();
				switch (nodeArgDef.getType())
				{
					// Definition types other than 96, 64 and 128 add nothing but still advance
					// idx. For types [128, 50, 96] the list is [ist, string], and the string comes
					// from segment position 2.
					case 96:
						values.add(aSegmentNode.getNodeArgString(idx));
						break;
					case 64:
						values.add(aSegmentNode.getNodeArgInt(idx));
						break;
					case 128:
						values.add(aSegmentNode.getNodeArgIst(idx));
						break;
				}
				idx++;
			}
			return values;
		}

		private void traceListenNDEXECI(com.lornetro.x3.comm.protocol.CStructIst aStructIst, string wMethodId)
		{
			// Trace buffers are borrowed from the tracer and pushed back after use; the same
			// pop/trace/push pattern appears in every trace block here.
			CTraceBuffer buff = this.pTracer.popTraceBuffer();
			buff.appendMethodName(LIB_METHOD_LN_NDEXECI);
			buff.appendDescr(LIB_IST, (ITraceDescriber)aStructIst);
			buff.appendDescr(LIB_METHODID, wMethodId);
			this.pTracer.trace(this, 1, buff);
			this.pTracer.pushTraceBuffer(buff);
		}

		/// <summary>
		/// Fills aExecIst from the node's extensions: the first is a table of shorts that describes
		/// each parameter, and the second is a table of resus that holds their values. Returns the
		/// number of shorts read.
		/// </summary>
		private int listenNodeNDEXECIParams(com.lornetro.x3.comm.protocol.CSegmentNodeExtended aSegmentNode, CLornetroExecIstArgs aExecIst, com.lornetro.x3.comm.protocol.defs.CDefNode aDefNode)
		{
			int[] shorts = null;
			com.lornetro.x3.comm.protocol.CStructResu[] resus = null;
			com.lornetro.x3.comm.protocol.defs.CDefNodeExtends extendDef = aDefNode.getDefinitionExtends();
			ArrayList extendValues = this.addCurrentExtends(aSegmentNode, extendDef);
			int nbExtends = extendValues.size();
			if (nbExtends > 0)
			{
				shorts = ((com.lornetro.x3.comm.protocol.CNodeExtendTblShort)extendValues.get(0)).getShortsInArray();
			}
			if (nbExtends > 1)
			{
				resus = ((com.lornetro.x3.comm.protocol.CNodeExtendTblResu)extendValues.get(1)).getResusInArray();
			}
			// Decides the layout of each parameter in the shorts table: 4 shorts with an in/out
			// flag, or 3 without one.
			int typeInAckCallDefs = this.pLornetroClient.isTypeInAckCallDefs() ? 1 : 0;
			int nbShorts = shorts.Length;
			int nbResus = resus.Length;
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceLNEP(typeInAckCallDefs != 0, nbShorts, nbResus);
			}
			// Checked before the loop so that the loop, which reads 3 or 4 shorts per pass, never
			// reads past the end of the table.
			this.validNbShorts(nbShorts);
			int first = 0;
			int wIdx = 0;
			while (wIdx < nbShorts)
			{
				// Each group is read in the order typ, id, num and then the optional in/out flag.
				// With the flag off, wInOut is 0.
				int typ = shorts[wIdx++];
				int id = shorts[wIdx++];
				int num = shorts[wIdx++];
				int wInOut;
				if (typeInAckCallDefs != 0)
				{
					wInOut = shorts[wIdx++];
				}
				else
				{
					wInOut = 0;
				}

				CExecIstParamDef paramDef = aExecIst.addParam(typ, id, num, wInOut);
				// The id short is passed as the number of resus this parameter takes, and first
				// carries the running index. Example: groups with id 2 and then id 1 take resus
				// 0-1 and then resu 2.
				first = this.listenNodeNDEXECIResus(paramDef, id, resus, first);
			}
			return nbShorts;
		}

		/// <summary>
		/// Reads the segment's extension for each extension definition, in the same order as the
		/// definitions. Types other than 91-94 add nothing but still advance idx.
		/// </summary>
		private ArrayList addCurrentExtends(com.lornetro.x3.comm.protocol.CSegmentNodeExtended aSegmentNode, com.lornetro.x3.comm.protocol.defs.CDefNodeExtends aDefNodeExtends)
		{
			Debug.Assert(null != aSegmentNode && null != aDefNodeExtends, "Node definition for " + aSegmentNode.getNodeId() + " has null value");
			ArrayList values = new ArrayList();
			int idx = 0;
			java.util.Iterator it = aDefNodeExtends.iterator();
			while (it.hasNext())
			{
				com.lornetro.x3.comm.protocol.defs.CDefNodeExtend extendDef = (com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)it.next();
				switch (extendDef.getType())
				{
					case 94:
						// Type 94 always reads extension position 1, whatever its place in the
						// definitions; the other types read at idx.
						values.add((com.lornetro.x3.comm.protocol.CNodeExtendTblParam)aSegmentNode.getNodeExtend(1));
						break;
					case 91:
						values.add((com.lornetro.x3.comm.protocol.CNodeExtendResu)aSegmentNode.getNodeExtend(idx));
						break;
					case 92:
						values.add((com.lornetro.x3.comm.protocol.CNodeExtendTblResu)aSegmentNode.getNodeExtend(idx));
						break;
					case 93:
						values.add((com.lornetro.x3.comm.protocol.CNodeExtendTblShort)aSegmentNode.getNodeExtend(idx));
						break;
				}
				idx++;
			}
			return values;
		}

		private void traceLNEP(bool aTypeInAckCallDefs, int aNbShorts, int aNbResus)
		{
			CTraceBuffer buff = this.pTracer.popTraceBuffer();
			buff.appendMethodName(LIB_METHOD_LNEP);
			buff.appendDescr(LIB_NBS, aNbShorts);
			buff.appendDescr(LIB_NBR, aNbResus);
			buff.appendDescr(LIB_TID, aTypeInAckCallDefs);
			this.pTracer.trace(this, 1, buff);
			this.pTracer.pushTraceBuffer(buff);
		}

		private void validNbShorts(int aNbShorts)
		{
			// Example: with 4 shorts per parameter, 8 shorts pass and 9 throw ERR_ARG_PROTOCOL.
			// The message includes the remote protocol number, because the expected size depends
			// on the client's settings.
			int nbByParam = this.getNbShortsByParam();
			if (aNbShorts % nbByParam != 0)
			{
				string nb = aNbShorts.ToString();
				string nbByParamS = nbByParam.ToString();
				string remoteProtocolNum = this.pLornetroClient.getRemoteProtocolNum().ToString();
				string msg = this.pLornetroClient.getLornetroResources().getMessage("error.execi.not.valid.nbshorts", nb, nbByParamS, remoteProtocolNum);
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, msg);
			}
		}

		/// <summary>
		/// Adds aNbValues consecutive resus, starting at aIdx, to the parameter and returns the
		/// index after them. With aNbValues 0 it returns aIdx and adds nothing.
		/// </summary>
		private int listenNodeNDEXECIResus(CExecIstParamDef aParamDef, int aNbValues, com.lornetro.x3.comm.protocol.CStructResu[] aResus, int aIdx)
		{
			int wIdx = aIdx;
			int nbResus = aIdx + aNbValues;
			while (wIdx < nbResus)
			{
				com.lornetro.x3.comm.protocol.CStructResu resu = this.validResu(aResus, wIdx, aParamDef.getTyp());
				aParamDef.addResu(resu);
				wIdx++;
			}
			return nbResus;
		}

		private com.lornetro.x3.comm.protocol.CStructResu validResu(com.lornetro.x3.comm.protocol.CStructResu[] aResus, int aIdx, int aDefTyp)
		{
			com.lornetro.x3.comm.protocol.CStructResu res;
			try
			{
				// An index beyond the array raises an exception here, which is turned into a
				// protocol error that gives the array length and the index.
				res = aResus[aIdx];
			}
			catch (Exception)
			{
				string n = aIdx.ToString();
				string l = aResus.Length.ToString();
				string msg = this.pLornetroClient.getLornetroResources().getMessage("error.execi.cant.get.resus", l, n);
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, msg);
			}
			int resTyp = res.getResuTyp();
			// A definition type of 0 accepts any resu type; otherwise the types must match. The
			// one exception is definition 125, which also accepts resu 122: def 125 with resu 122
			// passes, def 125 with resu 64 throws.
			if (((aDefTyp != 0) && (resTyp != aDefTyp)) && !((aDefTyp == 125) && (resTyp == 122)))
			{
				string idx = aIdx.ToString();
				string defTyp = aDefTyp.ToString();
				string resDescr = res.toStringDescr();
				string msg = this.pLornetroClient.getLornetroResources().getMessage("error.execi.bad.resu.typ", idx, defTyp, resDescr);
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, msg);
			}
			return res;
		}

		protected internal virtual void setTargetAdxId(com.lornetro.x3.comm.protocol.CStructIst ist)
		{
			this.pLornetroReply.setTargetAdxId(ist);
		}

		protected internal virtual string typeBoxToString(int wTypeBox)
		{
			// Output is the code, then "|" and its name. Example: 11 gives "11|OU_BAV", and an
			// unknown 7 gives "7|OU_???".
			switch (wTypeBox)
			{
				case OU_BAV:
					return wTypeBox.ToString() + "|OU_BAV";
				case OU_BER:
					return wTypeBox.ToString() + "|OU_BER";
				case OU_BIF:
					return wTypeBox.ToString() + "|OU_BIF";
				case OU_BQU:
					return wTypeBox.ToString() + "|OU_BQU";
				case OU_BSE:
					return wTypeBox.ToString() + "|OU_BSE";
				case OU_BEN:
					return wTypeBox.ToString() + "|OU_BEN";
				default:
					return wTypeBox.ToString() + "|OU_???";
			}
		}

		/// <summary>
		/// Sends the chosen button number back to the server as an action segment built for the
		/// remote protocol. Send failures are handled as in sendReplyBinByte.
		/// </summary>
		protected internal virtual void listenNodeNDOBOXISendAutoReply(int aNumButton)
		{
			com.lornetro.x3.comm.protocol.CStructIstDatas datas = new com.lornetro.x3.comm.protocol.CStructIstDatas(this.pTracer, 46, aNumButton, this.getLornetroClient().getRemoteProtocolNum());
			int protocolNum = this.getLornetroClient().getRemoteProtocolNum();
			com.lornetro.x3.comm.protocol.CSegmentAction msg = com.lornetro.x3.comm.protocol.CSegmentActionFactory.buildSegmentAction(this.pTracer, true, protocolNum, 0x401, datas);
			try
			{
				this.pCommClient.writeSegment(msg, false);
			}
			catch (Exception e)
			{
				this.pLornetroClient.setServerNotConnected();
				string errMsg = this.pLornetroClient.getLornetroResources().getMessage("cant.send.automatic.node.reply", "NDOBOXI");
				throw new CCommException(CCommException.CANT_SEND, e, errMsg);
			}
		}

		/// <summary>
		/// Accepts only node segments whose node is at request level. Rejected segments are traced
		/// at level 1 with the reason, and listenSegment then returns false without recording them.
		/// </summary>
		protected internal virtual bool validSegmentNode(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			if (!aSegment.isSegmentNode())
			{
				if (this.pTracer.traceLevelFilter(1))
				{
					CTraceBuffer buff = this.pTracer.popTraceBuffer();
					buff.appendMethodName(LIB_METHOD_LISTEN);
					buff.append(LIB_NOT_SEGNODE);
					aSegment.addDescrFullInTB(buff, this.pTracer.getLevel());
					this.pTracer.trace(this, 1, buff);
					this.pTracer.pushTraceBuffer(buff);
				}
				return false;
			}
			if (!((com.lornetro.x3.comm.protocol.CSegmentNode)aSegment).isNodeLevelRequest())
			{
				if (this.pTracer.traceLevelFilter(1))
				{
					CTraceBuffer buff = this.pTracer.popTraceBuffer();
					buff.appendMethodName(LIB_METHOD_LISTEN);
					buff.append(LIB_NOT_SEGNODE_LEVELREQ);
					aSegment.addDescrFullInTB(buff, this.pTracer.getLevel());
					this.pTracer.trace(this, 1, buff);
					this.pTracer.pushTraceBuffer(buff);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the target instance from argument 0 and asks the reply to stay in command mode.
		/// </summary>
		public virtual bool listenNodeNDSATAN(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			com.lornetro.x3.comm.protocol.CStructIst activeIst = aSegmentNode.getNodeArgIst(0).getStructIst();
			this.setTargetAdxId(activeIst);
			this.pLornetroReply.setStayInCommandMode();
			return true;
		}

		protected internal virtual bool listenNodeNDOMENA(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			string profilId = aSegmentNode.getNodeArgString(0).getStringValue();
			// The client context reports whether the profile actually changed, and only a change
			// is recorded on the reply.
			bool isChanged = this.pLornetroClient.getLornetroContext().changeX3Profil(profilId);
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName("listenNodeNDOMENA");
				buff.appendDescr("ProfilId", profilId);
				buff.appendDescr("ProfilChanged", isChanged);
				aSegmentNode.addDescrFullInTB(buff, this.pTracer.getLevel());
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			if (isChanged)
			{
				this.pLornetroReply.setChangedLornetroProfileId(profilId);
			}
			return true;
		}

		protected internal virtual bool listenNodeNDGIST(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			com.lornetro.x3.comm.protocol.CStructIst activeIst = aSegmentNode.getNodeArgIst(0).getStructIst();
			this.setTargetAdxId(activeIst);
			return true;
		}

		protected internal virtual bool listenNodeNDOWIN(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			// Reads arguments 1 to 3 only; argument 0 is not used here.
			string profile = aSegmentNode.getNodeArgString(1).getStringValue();
			string mwt = aSegmentNode.getNodeArgString(2).getStringValue();
			string mwa = aSegmentNode.getNodeArgString(3).getStringValue();
			this.pLornetroReply.setLastPushedWindow(new CLornetroWindow(profile, mwt, mwa));
			return true;
		}

		/// <summary>
		/// Builds the program result from six fixed-position arguments plus up to three optional
		/// extensions, then stores it on the reply.
		/// </summary>
		protected internal virtual bool listenNodeNDRESULT(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			com.lornetro.x3.comm.protocol.CStructIst aIst = aSegmentNode.getNodeArgIst(0).getStructIst();
			this.setTargetAdxId(aIst);
			int wResult = aSegmentNode.getNodeArgShort(1).getIntValue();
			int wResult2 = aSegmentNode.getNodeArgShort(2).getIntValue();
			string wMessId = aSegmentNode.getNodeArgString(3).getStringValue();
			int typMess = aSegmentNode.getNodeArgByte(4).getIntValue();
			string sMess = aSegmentNode.getNodeArgString(5).getStringValue();
			com.lornetro.x3.comm.protocol.CStructResu valResult = null;
			ArrayList results = null;
			ArrayList paramList = null;
			// The extension layout comes from the protocol definition of this same node id, looked
			// up for the remote protocol number.
			com.lornetro.x3.comm.protocol.defs.CDefNode nodeDef = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(this.pCommClient.getRemoteProtocolNum()).findNode(1245440);
			com.lornetro.x3.comm.protocol.defs.CDefNodeExtends extendDef = nodeDef.getDefinitionExtends();
			// Extensions are optional: value, parameter table and result table stay null when the
			// definition or the segment has fewer of them.
			if (extendDef != null && extendDef.size() > 0)
			{
				ArrayList extendValue = this.addCurrentExtends((com.lornetro.x3.comm.protocol.CSegmentNodeExtended)aSegmentNode, extendDef);
				int nbExtends = extendValue.size();
				if (nbExtends > 0)
				{
					valResult = ((com.lornetro.x3.comm.protocol.CNodeExtendResu)extendValue.get(0)).getValueResu();
				}
				if (nbExtends > 1)
				{
					paramList = ((com.lornetro.x3.comm.protocol.CNodeExtendTblParam)extendValue.get(1)).getParamsInList();
				}
				if (nbExtends > 2)
				{
					results = ((com.lornetro.x3.comm.protocol.CNodeExtendTblResu)extendValue.get(2)).getResusInList();
				}
			}
			CLornetroSpgmResult spgmResult = new CLornetroSpgmResult(this.pTracer, wResult, wResult2, wMessId, typMess, sMess, valResult, paramList, results);
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName(LIB_METHOD_LISTEN_NDRESULT);
				// The result is traced at level 9. The full segment dump is added only when level
				// filter 10 (the value of OU_BER) also passes.
				spgmResult.addDescrInTB(buff, !this.pTracer.traceLevelFilter(OU_BER));
				if (this.pTracer.traceLevelFilter(OU_BER))
				{
					buff.append('\n').append(LIB_SEGMENTDEF).append('\n');
					aSegmentNode.addDescrFullInTB(buff, this.pTracer.getLevel());
				}
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			this.pLornetroReply.setSpgmResult(spgmResult);
			// Prints each parameter value to the console only when the system property
			// debug.x3client is "yes".
			if ((null != java.lang.System.getProperty("debug.x3client")) && "yes".Equals(java.lang.System.getProperty("debug.x3client")))
			{
				Console.WriteLine();
				for (int idx = 0; idx < spgmResult.getTblParam().size(); idx++)
				{
					com.lornetro.x3.comm.protocol.CStructParam sParam = (com.lornetro.x3.comm.protocol.CStructParam) spgmResult.getTblParam().get(idx);
					Console.Write("param :" + (idx) + ": " + sParam.getResu().getValue());
				}
				Console.WriteLine();
			}
			return true;
		}

		/// <summary>
		/// Accepts the node without further work, so listenSegment still records it.
		/// </summary>
		protected internal virtual bool listenNodeND_DCL(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			return true;
		}

		protected internal virtual bool listenNodeNDEXECI(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			// The definition is found by the segment's own node id. The first three argument
			// values are taken, in order, as instance, method id and integer.
			com.lornetro.x3.comm.protocol.defs.CDefNode nodeDef = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(this.pCommClient.getRemoteProtocolNum()).findNode(aSegmentNode.getNodeId());
			int nbArgsDef = nodeDef.getDefinitionArgs().size();
			com.lornetro.x3.comm.protocol.CStructIst argIst = null;
			string argWMethodId = null;
			// Stays -1 when the definition has fewer than three arguments.
			int argInt = -1;
			ArrayList argValues = this.addCurrentArgs(nodeDef, aSegmentNode);
			if (nbArgsDef > 0)
			{
				argIst = ((com.lornetro.x3.comm.protocol.CNodeArgIst)argValues.get(0)).getStructIst();
			}
			if (nbArgsDef > 1)
			{
				argWMethodId = ((com.lornetro.x3.comm.protocol.CNodeArgString)argValues.get(1)).getStringValue();
			}
			if (nbArgsDef > 2)
			{
				argInt = ((com.lornetro.x3.comm.protocol.CNodeArgInt)argValues.get(2)).getIntValue();
			}
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceListenNDEXECI(argIst, argWMethodId);
			}
			CLornetroExecIstArgs execIstArgs = new CLornetroExecIstArgs(this.pTracer, this.pLornetroClient.getLornetroResources(), argIst, argWMethodId, argInt);
			// Parameters must be filled before the args object is handed to the reply.
			this.listenNodeNDEXECIParams((com.lornetro.x3.comm.protocol.CSegmentNodeExtended)aSegmentNode, execIstArgs, nodeDef);
			this.pLornetroReply.setExecIstArgs(execIstArgs);
			return true;
		}

		protected internal virtual bool listenNodeND_FCL(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			return true;
		}

		protected internal virtual bool listenNodeND_ICL(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName(LIB_METHOD_LISTENND_ICL);
				buff.append(aSegmentNode.getNodeIdInString());
				aSegmentNode.addDescrFullInTB(buff, this.pTracer.getLevel());
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			// This node is always answered automatically with the byte 1.
			return this.sendReplyBinByte(aSegmentNode, 1);
		}

		protected internal virtual bool listenNodeNDOBOXI(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			// The byte arguments are cast to sbyte, so raw values of 128 and above become
			// negative; for example, 0xFF becomes -1.
			int typeBox = (sbyte) aSegmentNode.getNodeArgByte(0).getByteValue();
			int suggestReply = (sbyte) aSegmentNode.getNodeArgByte(1).getByteValue();
			string mess = aSegmentNode.getNodeArgString(2).getStringValue();
			string titre = aSegmentNode.getNodeArgString(3).getStringValue();
			int evenType = (sbyte) aSegmentNode.getNodeArgByte(4).getByteValue();
			if (mess.Length > 0)
			{
				// Carriage returns are replaced by spaces in the stored texts; newlines are kept
				// and only shown as '.' in the trace.
				mess = mess.Replace('\r', ' ');
			}
			if (titre.Length > 0)
			{
				titre = titre.Replace('\r', ' ');
			}
			// An unknown box type leaves both the message type and the button at -1.
			int typMess = -1;
			int numButton = -1;
			switch (typeBox)
			{
				case OU_BQU:
					typMess = 2;
					numButton = 2;
					break;
				case OU_BAV:
					typMess = 1;
					numButton = 1;
					break;
				case OU_BER:
					typMess = 3;
					numButton = 0;
					break;
				case OU_BIF:
					typMess = 0;
					numButton = 0;
					break;
				case OU_BEN:
					typMess = 4;
					numButton = 0;
					break;
			}
			// Answered automatically when the request is silent, or when it is action 1 and the
			// box is OU_BEN (message type 4) or the session is not interactive.
			bool isAutoReply = (this.isSilentRequest()) || (this.isActionConnect() && ((typMess == 4) || !this.getLornetroClient().isInteractiveSession()));
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName(LIB_METHOD_LISTEN);
				buff.appendDescr(LIB_MESS_TYPBOX, this.typeBoxToString(typeBox));
				buff.appendDescr(LIB_MESS_REPLY_AUTO, isAutoReply);
				buff.appendDescr(LIB_MESS_TYP, CLornetro.typeMessToString(typMess));
				buff.appendDescr(LIB_MESS_TEXT, (mess.Length <= 0 ? mess : mess.Replace('\n', '.')));
				buff.appendDescr(LIB_MESS_TITRE, (titre.Length <= 0 ? titre : titre.Replace('\n', '.')));
				aSegmentNode.addDescrFullInTB(buff, this.pTracer.getLevel());
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			// The message is recorded on the reply whether or not it is answered automatically.
			CLornetroMessage msg = this.pLornetroReply.addMessage(typMess, 0, mess, titre, numButton, evenType, suggestReply);
			if (isAutoReply)
			{
				msg.setReplyAuto();
				// A non-zero suggested reply replaces the default button. Example: OU_BQU defaults
				// to button 2, but a suggestion of 1 sends 1.
				if (suggestReply != 0)
				{
					if (suggestReply != numButton)
					{
						numButton = suggestReply;
					}
				}
				this.listenNodeNDOBOXISendAutoReply(numButton);
				// Marked only after the reply was sent; a send failure throws before this line.
				aSegmentNode.setAutoReplied();
			}
			return true;
		}

		/// <summary>
		/// isServeurToClose is 0 when the pending action is not a quit. Only then is the close
		/// request recorded and passed to the client, whose result becomes the return value.
		/// </summary>
		protected internal virtual bool listenNodeND_CLT(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			bool isOk = true;
			int wIsActionToSend = this.hasSegmentActionToSend() ? 1 : 0;
			int isServeurToClose = this.isActionToQuit() ? 1 : 0;
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName(LIB_METHOD_LISTENND_CLT);
				buff.appendDescr(LIB_HATS, wIsActionToSend != 0);
				if (wIsActionToSend != 0)
				{
					buff.appendDescr(LIB_ACTION, ((com.lornetro.x3.comm.protocol.CSegmentAction)this.pSegmentToSend).getLib());
				}
				// Logs true when the pending action is not a quit, which is the case in which the
				// close is processed below.
				buff.appendDescr(LIB_SERVER_WANT_CLOSE, isServeurToClose == 0);
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			if (isServeurToClose == 0)
			{
				// An end node outside action 1 and outside a workflow session is only traced;
				// processing continues.
				if (this.getActionId() != 1)
				{
					if (!this.pLornetroClient.getLornetroConfig().isWorkFlowSession())
					{
						string msg = this.pLornetroClient.getLornetroResources().getMessage("not.an.action.to.quit", this.getActionIdInString(), aSegmentNode.getNodeIdInString());
						this.pTracer.trace(this, msg);
					}
				}
				this.pLornetroReply.setAskCloseSession(true);
				isOk = this.pLornetroClient.listenNodeND_CLT(aSegmentNode);
			}
			// Set in both branches, so the end node is always recorded.
			this.pLornetroReply.setEndNodeReceived(true);
			return isOk;
		}

		/// <summary>
		/// Unlike ND_CLT, the close request is recorded and passed to the client regardless of the
		/// pending action.
		/// </summary>
		protected internal virtual bool listenNodeND_REB(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer buff = this.pTracer.popTraceBuffer();
				buff.appendMethodName(LIB_METHOD_LISTENND_REB);
				buff.appendDescr(LIB_SERVER_WANT_CLOSE, true);
				this.pTracer.trace(this, 9, buff);
				this.pTracer.pushTraceBuffer(buff);
			}
			this.pLornetroReply.setEndNodeReceived(true);
			this.pLornetroReply.setAskCloseSession(true);
			return this.pLornetroClient.listenNodeND_CLT(aSegmentNode);
		}

		protected internal virtual bool listenNodeNDCOPMENU(com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode)
		{
			// Argument 0 is a byte table that is stored on the reply as it is.
			com.lornetro.x3.comm.protocol.CNodeArgTblByte menu = aSegmentNode.getNodeArgTblByte(0);
			this.pLornetroReply.setSplashInfos(menu.getBytes());
			return true;
		}

		public override bool listenSegment(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			if (!this.validSegmentNode(aSegment))
			{
				return false;
			}
			com.lornetro.x3.comm.protocol.CSegmentNode aSegmentNode = (com.lornetro.x3.comm.protocol.CSegmentNode)aSegment;
			bool isOk = false;
			int wIdNode = aSegmentNode.getNodeId();
			// Node ids not listed leave isOk false, so such segments are rejected and not
			// recorded.
			switch (wIdNode)
			{
				case 917768:
					isOk = this.listenNodeNDOBOXI(aSegmentNode);
					break;
				case 917847:
					isOk = this.listenNodeNDOWIN(aSegmentNode);
					break;
				case 917858:
					isOk = this.listenNodeNDOMENA(aSegmentNode);
					break;
				case 920576:
					isOk = this.listenNodeNDSATAN(aSegmentNode);
					break;
				case 922880:
					isOk = this.listenNodeND_CLT(aSegmentNode);
					break;
				case 923904:
					isOk = this.listenNodeND_REB(aSegmentNode);
					break;
				case 925184:
					isOk = this.listenNodeNDGIST(aSegmentNode);
					break;
				case 926720:
					isOk = this.listenNodeND_DCL(aSegmentNode);
					break;
				case 926976:
					isOk = this.listenNodeND_FCL(aSegmentNode);
					break;
				case 1116928:
					isOk = this.listenNodeNDEXECI(aSegmentNode);
					break;
				case 1118208:
					isOk = this.listenNodeND_ICL(aSegmentNode);
					break;
				case 1245440:
					isOk = this.listenNodeNDRESULT(aSegmentNode);
					break;
				case 935680:
					isOk = this.listenNodeNDCOPMENU(aSegmentNode);
					break;
			}
			if (isOk)
			{
				// Only segments whose handler returned true are added to the received list.
				this.pReceivedSegments.add(aSegmentNode);
				if (isOk && aSegmentNode.isNodeWaitUser() && this.getLornetroClient() != null && this.getLornetroClient().getTypeClient() == evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.qg)
				{
					this.breakWaiting(true);
				}
			}
			return isOk;
		}

		private int getNbShortsByParam()
		{
			// Must agree with the per-parameter layout used by listenNodeNDEXECIParams when it
			// reads the shorts table.
			return this.pLornetroClient.isTypeInAckCallDefs() ? 4 : 3;
		}

		/// <summary>
		/// Left empty, so sending this request's arguments does nothing at this level.
		/// </summary>
		protected internal override void listenSendingArgs(int aRequestId, com.lornetro.x3.comm.util.ICommClient aCommClient, ArrayList aParams)
		{
		}

		/// <summary>
		/// Must be set before the replies are handled, because listenNodeNDOBOXI reads it for each
		/// message box.
		/// </summary>
		public virtual void setSilentRequest(bool aSilentRequest)
		{
			bool silence = aSilentRequest;
			this.pSilentRequest = silence;
		}

		public override java.lang.StringBuilder addDescrMiniInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrMiniInSB(aSB);
			// Adds the silent flag after the base class's short description.
			CStringFacilities.addInStringDescr(aSB, LIB_SILENT, this.pSilentRequest);
			return aSB;
		}
	}

}
