/*
 * Manages one client session with a remote application server. connect opens either a node
 * connection and runs a handshake sequence, or, for other client types, an Automate-driven
 * connection that first queues a launch segment and a connect segment. Once connected, sendAction
 * and its variants wrap an argument list in a request, send it and return the filled reply; a send
 * on a closed server returns a NOT-OK reply. Meanwhile listenSegment answers server callback nodes
 * by writing reply segments itself, and the call-UI handlers update session settings, hang-up
 * limits, protocol number and user context. State shared across these paths includes the context,
 * the connection client, the connect request that receives settings during the handshake, and the
 * idle-time fields read by mustHangUp; closeClient, deconnect and releaseRefs take that state
 * down.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.util.jmx;
using com.lornetro.util;
using com.lornetro.util.encoder;
using com.lornetro.util.xml;
using java.lang;
using java.util;
using org.w3c.dom;

namespace com.lornetro.x3.comm.client.lornetro
{

	
	/// <summary>
	/// The class is both the sender of actions and a listener on its own connection: it registers
	/// itself as segment and exception listener in connect and removes itself in closeClient, so
	/// callback nodes reach listenSegment and socket errors reach listenException.
	/// </summary>
	[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] {(byte) (64), "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"})]
	[ImplementsAttribute(new string[] {"evtarix.x3.comm.protocol.client.ILornetroClient", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber", "com.lornetro.x3.comm.protocol.IExceptionListner", "com.lornetro.x3.comm.protocol.ISegmentListner"})]
	public class CLornetroClient : CCommClientNode, evtarix.x3.comm.protocol.client.ILornetroClient, com.lornetro.x3.comm.util.ICommClient, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber, com.lornetro.x3.comm.protocol.IExceptionListner, com.lornetro.x3.comm.protocol.ISegmentListner, com.lornetro.x3.comm.protocol.IListner
	{
		// Named-user session setting; its integer value is stored through setNbSessionPrimaryr,
		// the same as ADXNamedUser.
		private const string ADXNAMEDUSED = "ADXNamedUsed";
		
		// Session-setting id matched without regard to case; its integer value goes into
		// nbSessionPrimary, and isNamedUser reports true when that value is 0.
		private const string ADXNAMEDUSER = "ADXNamedUser";
		
		// Session-setting id whose value becomes the supervisor version checked by
		// isSupVersCompliant.
		private const string ADXSUPVERS = "ADXSupVers";
		
		// Holds the tail of the connect context that was cut off because the context reached the
		// size limit. The server gets it back later through the InfoOverflow session setting.
		private string infoOverflow;
		
		// Session-setting id that the server sends to fetch the context tail cut off in
		// getSegmentConnectLornetro; executeOneSessionSetting answers it with the stored text
		// instead of storing a value. It is declared new, so it hides a base member of the same
		// name.
		internal new const string INFOOVERFLOW = "InfoOverflow";
		
		// Lowest supervisor version accepted for a CP1 session weight. It is compared as a string,
		// not as a number.
		public const string ADXSUPVERS_MINI_FOR_CP1 = "15v.003";
		
		// Action names of the AskUi family, exposed as public constants so callers can build or
		// recognize these exchanges.
		public const string ASKUI_ACTION_EXEC = "AskExecShell";
		
		public const string ASKUI_ACTION_GETFILE = "AskGetFile";
		
		public const string ASKUI_ACTION_PUTFILE = "AskPutFile";
		
		public const string ASKUI_ACTION_READFILE = "AskReadTextFile";
		
		public const string ASKUI_ACTION_SELFILE = "AskSelFile";
		
		public const string ASKUI_ACTION_UNKNOWN = "AskUi_action_unknown";
		
		// Property names used in AskUi exchanges, public for callers that read or fill those
		// properties.
		public const string ASKUI_PARAM_LOCALFILEEXTS = "UILocalFileExts";
		
		public const string ASKUI_PARAM_LOCALFILENAME = "UILocalFileName";
		
		public const string ASKUI_PARAM_LOCALPATH = "UILocalPath";
		
		public const string ASKUI_PARAM_LOCALTIMESTAMP = "UILocalTimeStamp";
		
		public const string ASKUI_PARAM_REMOTEFILENAME = "UIRemoteFileName";
		
		public const string ASKUI_PARAM_REMOTEOVERWRITE = "UIRemoteOverWrite";
		
		public const string ASKUI_PARAM_REMOTEPATH = "UIRemotePathFile";
		
		public const string ASKUI_PARAM_TEMPPATH = "xTECHFILEID";
		
		// Call-UI action ids matched exactly and case-sensitively by executeCallUi. GetFile and
		// PutFile each come in a plain form and an Always form, and the two differ only in the
		// flag passed to the handler.
		internal const string CALLUI_ACTION_GETFILE = "GetFile";
		
		internal const string CALLUI_ACTION_GETFILEALWAYS = "GetFileAlways";
		
		internal const string CALLUI_ACTION_OPENFILE = "OpenFile";
		
		internal const string CALLUI_ACTION_PUTFILE = "PutFile";
		
		internal const string CALLUI_ACTION_PUTFILEALWAYS = "PutFileAlways";
		
		// Both SessionSettings and SetWindFeatures end up in executeAllSessionSettings, and the
		// reply from either one carries UIAction=SessionSettings.
		internal const string CALLUI_ACTION_SESSION_SETTINGS = "SessionSettings";
		
		// The spelling is matched exactly, so "SetHangup" would fall through to the KO reply.
		internal const string CALLUI_ACTION_SETHANGUP = "Sethangup";
		
		// Public because it is the one action isGlobalCallUi accepts without an active request.
		public const string CALLUI_ACTION_TECHNOVERS = "SetTechnoVers";
		
		internal const string CALLUI_ACTION_WINDFEATURES_SETTINGS = "SetWindFeatures";
		
		internal const bool CALLUI_ALWAYS = true;
		
		// Action id written into the ND_SLF reply when the node's first extend carries no
		// properties to read an action from.
		internal const string CALLUI_UNKNOWN = "CallUi_action_unknown";
		
		// Session-setting ids from here to CHG_USER_CONTEXT are compared ignoring case in
		// executeOneSessionSetting.
		private const string CHG_APP_NAME = "ADXMaskAppName";
		
		private const string CHG_STYLE_FILE = "ADXStyleFile";
		
		// Its value is a semicolon-separated list that changeUserContext splits into user,
		// language, profile and date.
		private const string CHG_USER_CONTEXT = "ChangeUserContext";
		
		// Sent as the Id property of the SetTechnoVers reply; declared new to hide the base
		// constant of the same name.
		internal new const string COMPONENT_ID = "2";
		
		// Property names of the SetTechnoVers reply; ID_UIACTION also heads the SessionSettings
		// reply.
		public const string ID_ID = "Id";
		
		public const string ID_PROTOCOL = "Protocol";
		
		public const string ID_UIACTION = "UIAction";
		
		public const string ID_VERSION = "Version";
		
		// The LIB_ constants from here down only label methods and fields in trace output.
		// Changing them changes trace text, not protocol data.
		internal const string LIB_ACTIONID = "ActionId";
		
		internal const string LIB_ACTIONSILENT = "Silent";
		
		protected internal const string LIB_BEFORE = " BEFORE:";
		
		internal const string LIB_CALLUI = " CALLUI:";
		
		internal const string LIB_CONNECT = " CONNECT";
		
		internal const string LIB_DECONNECTED = " DECONNECTED";
		
		internal const string LIB_DUMP = "dump";
		
		internal const string LIB_EXCEPTION = "Exception";
		
		internal const string LIB_FORCE_TIMEWAITMINI = " Set timewait minimun !";
		
		internal const string LIB_FUNCTION_ID = "FunctionId";
		
		internal const string LIB_FUNCTION_PARAM = "FunctionParam";
		
		internal const string LIB_GETUI = "GetUI_Call";
		
		protected internal const string LIB_HAS_ACTIVREQ = "HasActiveRequest";
		
		internal const string LIB_HASRESU = "hasStringForResu";
		
		internal const string LIB_IS_CONNECTED = "isServerConnected";
		
		protected internal const string LIB_ISOK = "isOk";
		
		internal const string LIB_IST = "Ist";
		
		internal const string LIB_LEVEL_LISTNER = "Client_Level";
		
		internal const string LIB_LEVEL_NODE = "NodeLevel";
		
		internal const string LIB_MESSAGE = "Mess";
		
		internal const string LIB_METHOD_BACD = "buildActionAckCallDatas";
		
		internal const string LIB_METHOD_CONNECT = "connect";
		
		internal const string LIB_METHOD_DECONNECT = "deconnect";
		
		internal const string LIB_METHOD_EXEC_SET_HANGUP = "executeCallUiSetHangHup";
		
		internal const string LIB_METHOD_EXEC_SET_ONESESSIONSETTING = "executeOneSessionSetting";
		
		internal const string LIB_METHOD_EXEC_SET_SESSIONSETTINGS = "executeSessionSettings";
		
		internal const string LIB_METHOD_EXEC_SET_TECHNOVERS = "execCallUiSetTechnovers";
		
		protected internal const string LIB_METHOD_LISTEN_E = "listenException";
		
		protected internal const string LIB_METHOD_LISTEN_ND_CLT = "listenNodeND_CLT";
		
		internal const string LIB_METHOD_LISTEN_ND_GFD = "listenNodeND_GFD";
		
		internal const string LIB_METHOD_LISTEN_ND_SLF = "listenNodeND_SLF";
		
		internal const string LIB_METHOD_LISTEN_NDSYSTEM = "listenNodeNDSYSTEM";
		
		protected internal const string LIB_METHOD_LISTEN_S = "listenSegment";
		
		protected internal const string LIB_METHOD_NEWACTIVREQ = "newActiveRequest";
		
		protected internal const string LIB_METHOD_REMOVEACTIVREQ = "removeActiveRequest";
		
		internal const string LIB_METHOD_SEND_ACTION_EXECTUNC = "sendActionEXEFNC";
		
		internal const string LIB_METHOD_SENDACTION = "sendAction";
		
		internal const string LIB_METHOD_VERSTONUMBER = "versionToNumber";
		
		internal const string LIB_NB_ARGS = "nbArgs";
		
		internal const string LIB_NB_SETTINGS = "nbSettings";
		
		internal const string LIB_NBPARAMS = "nbParam";
		
		internal const string LIB_NOTCONNECTED = " NOTCONNECTED";
		
		internal const string LIB_PROTNUM = "ProtocolNum";
		
		internal const string LIB_REMOTENUM = "remoteNumber";
		
		internal const string LIB_REMOTEVERS = "remoteVersion";
		
		protected internal const string LIB_REPLY = " REPLY:\n";
		
		internal const string LIB_WANTDECONNECT = " WANTDECONNECT";
		
		internal const string LIB_XASA = "\nSpgmElmt:\n";
		
		// Each session weight is paired with a text that sessionWeightToString returns as is,
		// comma and number included.
		public const int SESSION_ADAPIPUBLIC = 21;
		
		public const string SESSION_ADAPIPUBLIC_LIB = "ADAPIPUBLIC,12";
		
		public const int SESSION_NATIVE_PRIMARY = 11;
		
		public const string SESSION_NATIVE_PRIMARY_LIB = "NATIVE_PRIMARY,9";
		
		public const int SESSION_NATIVE_SECONDARY = 12;
		
		public const string SESSION_NATIVE_SECONDARY_LIB = "NATIVE_SECONDARY,10";
		
		public const int SESSION_PACKCLIENT_BRIDGE = 47;
		
		public const string SESSION_PACKCLIENT_BRIDGE_LIB = "PACKCLIENT_BRIDGE,15";
		
		public const int SESSION_PACKCLIENT_ECLIPSE = 46;
		
		public const string SESSION_PACKCLIENT_ECLIPSE_LIB = "PACKCLIENT_ECLIPSE,14";
		
		public const int SESSION_PACKCLIENT_PRIMARY = 41;
		
		public const string SESSION_PACKCLIENT_PRIMARY_LIB = "PACKCLIENT_PRIMARY,17";
		
		public const int SESSION_TERMINAL_PRIMARY = 31;
		
		public const string SESSION_TERMINAL_PRIMARY_LIB = "TERMINAL_PRIMARY,13";
		
		// Prefixed to every SetTechnoVers property id. Example: the id "Protocol" becomes
		// "technoProtocol", which equals TECHNO_PROTOCOL ignoring case.
		internal const string TECHNO_PREFIX = "techno";
		
		public const string TECHNO_PROTOCOL = "technoProtocol";
		
		public const string TECHNO_VERSION = "technoVersion";
		
		// Usage label handed to CConnClientNode in the classic connect path.
		internal const string USAGE_CLI_LORNETRO = "CliLornetro";
		
		// Used only on the Automate path of connect. The classic path keeps its connection in the
		// base through setConnClient.
		private evtarix.x3.comm.protocol.client.IConnection connection;
		
		// Public flag that starts true. listenCCommException passes it to closeClient unchanged
		// and closeClientFromOtherThread passes its negation.
		public bool FROM_SAME_THREAD;
		
		// Starts at 1 and is overwritten by the ADXNamedUser and ADXNamedUsed settings; 0 makes
		// isNamedUser true.
		private int nbSessionPrimary;
		
		// Only written through setNbSessionPrimaryCurrentUsed and read through
		// getNbSessionPrimaryUsed; starts at 0.
		private int nbSessionPrimaryCurrentUsed;
		
		// Context of the current connect. connect sets it first; closeClient and releaseRefs set
		// it to null, so readers such as changeUserContext and the segment builders need a connect
		// in progress or done.
		protected internal CLornetroContext pLornetroContext;
		
		// Localized labels and messages. releaseRefs sets it to null, and after that any message
		// lookup in this class would dereference null.
		private CLornetroResources pLornetroResources;
		
		// Set from the ADXMaskAppName setting even when no request is active; hasADXMaskAppName
		// tests it for null.
		private string pADXMaskAppName;
		
		// Non-null only while connect(context, reply) runs. Session settings received in that
		// window are written into this request's reply.
		private evtarix.x3.comm.protocol.client.ILornetroRequest pConnectRequest;
		
		// Checked by cantSendActionSrvSuivant before every sendAction; sendAction clears it when
		// it holds back action 1025.
		protected internal bool pIsHangUpState;
		
		// Automatic hang-up limit from the Sethangup action, stored as the received value plus
		// one, with -1 meaning off.
		internal int pMaxTimeBeforeAutomaticHangUp;
		
		// Idle limit in seconds compared by mustHangUp; the check only applies when it is above 0.
		protected internal int pMaxTimeBeforeHangUp;
		
		// Listener kept by setSegmentListner so that each new classic connection pushes it again.
		private com.lornetro.x3.comm.protocol.ISegmentListner pMemorizedSegmentListner;
		
		// Only stored and returned here; hasResourcesClassLoader tests it for null.
		private java.lang.ClassLoader pResourcesClassLoader;
		
		// Starts empty, which hasSupervisorVerson treats as unknown; the ADXSupVers setting fills
		// it.
		private string pSupervisorVerson;
		
		// Millisecond timestamp of the last action. It is written and read through IKVM volatile
		// helpers, so a thread calling mustHangUp sees the latest value.
		internal long pTimeLastAction;
		
		// Read after waitForReply on the Automate path; a non-null value makes the connect fail
		// with status 59 and its message.
		protected internal java.lang.Exception connectExp;
		
		// Set to false at the start of sendAction and back to true at its end, so mustHangUp does
		// not count time spent waiting on a reply.
		internal volatile bool pTimeLastActionOK;
		
		// Sent as the single byte of the ND_INT reply: 1 when the user asked to interrupt,
		// otherwise 0.
		private byte pUserWantInterruptX3;
		
		// Field defaults are assigned in the body after the base constructor has run; setConfig
		// and initLornetroResources come last because they depend on those fields and on the
		// config.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 39, 162, 236, 158, 166, 232, 161, 20, 232, 69, 136, 232, 69, 232, 74, 200, 232, 70, 168, 168, 200, 168, 136, 172, 115, 232, 69, 143, 232, 77, 232, 69, 237, 69, 112, 109, 104, 127, 2, 112, 175})]
		public CLornetroClient(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.client.lornetro.CLornetroConfig aLornetroConfig, evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType) : base(aTracer, aLornetroConfig, aType)
		{
			infoOverflow = null;
			FROM_SAME_THREAD = true;
			nbSessionPrimary = 1;
			nbSessionPrimaryCurrentUsed = 0;
			pLornetroContext = null;
			pADXMaskAppName = null;
			pConnectRequest = null;
			pIsHangUpState = false;
			// -1 means no automatic hang-up. executeCallUiSetHangHup brings any value below 1 back
			// to -1.
			pMaxTimeBeforeAutomaticHangUp = - 1;
			// -1 turns the idle check in mustHangUp off, because that check needs a value above 0.
			pMaxTimeBeforeHangUp = - 1;
			pMemorizedSegmentListner = null;
			pResourcesClassLoader = null;
			pSupervisorVerson = "";
			// Starts the idle clock at construction, so a fresh client is not seen as idle since
			// the epoch.
			IKVM.Runtime.ByteCodeHelper.VolatileWrite(ref pTimeLastAction, java.lang.System.currentTimeMillis());
			connectExp = null;
			// True means no action is in flight, so the idle timeout may apply.
			pTimeLastActionOK = true;
			// Barrier after the volatile flag write, the same pattern used wherever
			// pTimeLastActionOK changes.
			System.Threading.Thread.MemoryBarrier();
			pUserWantInterruptX3 = ((byte) (0));
			// The config has to be in place before the resources are created, because the
			// resources read the session language from it.
			setConfig(aLornetroConfig);
			initLornetroResources(aLornetroConfig.getSessionLang());
			// At trace level 9 the constructor records which resource language was actually
			// loaded.
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendConstructorName();
				wTB.appendDescr("ResourcesLang", new string[] {getLornetroResources().getCurrentAdonxiLang()});
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return ;
		}
		
		// Wraps the reply in a request and keeps it in pConnectRequest for the whole connect, so
		// settings received during the handshake go into this reply through hasActiveRequest and
		// getActiveRequest.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 214, 130, 111, 109, 109, 115, 111, 205, 142, 143, 135, 104, 36, 3})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply connect(com.lornetro.x3.comm.client.lornetro.CLornetroContext aLornetroContext, com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply)
		{
			com.lornetro.tracecli.CTraceBuffer wTB;
			if (pTracer.traceLevelFilter(1))
			{
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_CONNECT);
				wTB.appendDescr("OrderId", aLornetroReply.getOrderId());
				pTracer.trace(this, 1, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			try
			{
				pConnectRequest = new com.lornetro.x3.comm.client.lornetro.CLornetroRequest(this, aLornetroReply);
				return connect(aLornetroContext, pConnectRequest);
			}
			finally
			{
				// Always cleared, even when the connect fails, so later callbacks don't write into
				// a finished reply.
				pConnectRequest = null;
			}
		}


		// Disconnects with the send done on the calling thread.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(1007)]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply deconnect(evtarix.x3.comm.protocol.client.ILornetroRequest aLornetroRequest)
		{
			return deconnect(aLornetroRequest, true);
		}
		
		// Uses the CLASSIC client type, so connect takes the CConnClientNode path.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 41, 130, 112})]
		public CLornetroClient(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.client.lornetro.CLornetroConfig aLornetroConfig) : this(aTracer, aLornetroConfig, evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.CLASSIC)
		{
			
		}
		
		// Builds its own reply, so any failure shows up in the returned reply and is not thrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 154, 66, 184})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply deconnect()
		{
            // Disconnect uses action id 1075.
            CLornetroReply lornetroReply = new CLornetroReply(pTracer, 1075, 1);
			return deconnect(lornetroReply);
		}
		
		// Text comes from the resource label client.infos in the session language.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1403)]
		public override string getClientInfos()
		{
			return pLornetroResources.getLabel("client.infos");
		}
		
		// The list passed in is changed in place: sendActionCallRemote inserts the action id and a
		// null Ist-data entry at its front before sending.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(new byte[] {157, 35, 98, 184})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendActionCallRemote(java.util.ArrayList aAdxSpgmArgs)
		{
            // Remote program calls use action id 1077.
            com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = new com.lornetro.x3.comm.client.lornetro.CLornetroReply(pTracer, 1077, 1);
			return sendActionCallRemote(aLornetroReply, aAdxSpgmArgs);
		}
		
		// Arguments are built from the element, and any failure there comes back as a NOT-OK
		// reply.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2548)]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendActionCallRemote(org.w3c.dom.Element aSpgmElmt)
		{
			// Uses the default Ist string for remote calls.
			return sendActionCallRemote("A,@,@0", aSpgmElmt);
		}
		
		// The manager gets the same tracer, resources and config as this client plus the caller's
		// listener.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 35, 130, 105, 131, 110, 46})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroFileManager getNewLornetroFileManager(com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner aListener)
		{
			// No file manager is created without a live server session; callers must handle null.
			if (!isServerConnected())
			{
				return null;
			}
			return new com.lornetro.x3.comm.client.lornetro.CLornetroFileManager(pTracer, getLornetroResources(), getLornetroConfig(), aListener);
		}
		
		// Stored in the base field pCommConfig; getLornetroConfig and the connect code cast it
		// back to CLornetroConfig.
		[LineNumberTable(new byte[] {156, 250, 130, 104})]
		public virtual void  setConfig(com.lornetro.x3.comm.client.lornetro.CLornetroConfig aCLornetroConfig)
		{
			pCommConfig = (CCommConfig) (object) aCLornetroConfig;
		}
		
		// Replaces the resources object; the constructor calls it with the config's session
		// language.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 231, 98, 109})]
		internal virtual void  initLornetroResources(string aLanguage)
		{
			pLornetroResources = new com.lornetro.x3.comm.client.lornetro.CLornetroResources(aLanguage);
		}
		
		[LineNumberTable(1382)]
		public virtual CLornetroResources getLornetroResources()
		{
			return pLornetroResources;
		}
		
		// Level 1 is the level the call traces of connect, sendAction and buildAckCallDatas use.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1747)]
		internal virtual bool isTraceCallsOn()
		{
			return pTracer.traceLevelFilter(1);
		}
		
		// Formats the whole element as XML into the trace buffer, which can be costly, so
		// buildAckCallDatas calls it only when call tracing is on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 214, 162, 109, 109, 119, 110, 103, 121, 111, 111})]
		private void  traceBuildAckCallDatas(string aIst, org.w3c.dom.Element aSpgmElmt, int aProtocolNum)
		{
			CTraceBuffer wTB;
			wTB = pTracer.popTraceBuffer();
			wTB.appendMethodName(LIB_METHOD_BACD);
			wTB.appendDescr(LIB_IST, new string[] {aIst});
			wTB.appendDescr(LIB_PROTNUM, aProtocolNum);
			com.lornetro.util.xml.CXmlFormater xmlFormater;
			xmlFormater = new com.lornetro.util.xml.CXmlFormater();
			wTB.append(LIB_XASA).append(xmlFormater.format(aSpgmElmt));
			pTracer.trace(this, 1, wTB);
			pTracer.pushTraceBuffer(wTB);
			return ;
		}
		
		// Builds the localized "can't connect" text. It adds a key hint for SECURED_KEY clients, a
		// supervisor-version hint when a known version fails the CP1 rule, and then any extra text
		// that is not empty.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 14, 162, 103, 118, 39, 140, 118, 184, 114, 106, 118, 106, 12, 236, 69, 109, 106, 169})]
		private string buildMessCantConnect(CLornetroContext aLornetroContext, string aComplement)
		{
			java.lang.StringBuilder sB;
			sB = new java.lang.StringBuilder();
			sB.append(getLornetroResources().getMessage("error.cant.connect", new object[] {aLornetroContext.getLornetroAppliId()}));
			// Enum constants are compared by reference; a null client type skips the key hint.
			if (getTypeClient() != null && (object) getTypeClient() == (object) evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.SECURED_KEY)
			{
				sB.append(getLornetroResources().getMessage("error.cant.connect.checkKey"));
			}
			// The version hint is added only when a version is known; a CP1 weight with no version
			// gets no hint, even though isSupVersCompliant refuses it.
			if (hasSupervisorVerson() && !isSupVersCompliant(aLornetroContext))
			{
				sB.append(' ');
				sB.append(getLornetroResources().getMessage("error.supervisor.version", new object[] {getSupervisorVerson(), sessionWeightToString(aLornetroContext.getX3SessionWeight())}));
			}
			if (aComplement != null && aComplement.Length > 0)
			{
				sB.append(' ');
				sB.append(aComplement);
			}
			return sB.toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1686)]
		internal virtual bool hasSupervisorVerson()
		{
			// An empty version counts the same as no version.
			return (pSupervisorVerson != null && pSupervisorVerson.Length > 0?1:0) != 0;
		}
		
		// Only CP1 session weights have a version rule; every other weight is accepted. A CP1
		// weight with no known supervisor version is refused.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 221, 98, 105, 105, 163, 149})]
		internal virtual bool isSupVersCompliant(CLornetroContext aLornetroContext)
		{
			// Weights other than CP1 pass without any version check.
			if (aLornetroContext.isSessionWeightCP1())
			{
				if (!hasSupervisorVerson())
				{
					return false;
				}
				// Lexicographic compare: compareTo(min, current) < 1 means min <= current.
				// Example: "15v.003" against "15v.010" passes and against "15v.002" fails. Strings
				// of different lengths or with different prefixes compare by characters, not by
				// version number.
				return java.lang.String.instancehelper_compareTo(ADXSUPVERS_MINI_FOR_CP1, getSupervisorVerson()) < 1;
			}
			return true;
		}
		
		[LineNumberTable(1618)]
		public virtual string getSupervisorVerson()
		{
			return pSupervisorVerson;
		}
		
		// Weights with no case give a descriptive text; for example 99 gives "SessionWeigth=[99]
		// unknown.".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 62, 162, 159, 14, 135, 135, 167, 167, 135})]
		public static string sessionWeightToString(int aWeight)
		{
			int weight = aWeight;
			switch (weight)
			{
				
				case 11: 
				{
					return SESSION_NATIVE_PRIMARY_LIB;
				}
				
				case 12: 
				{
					return SESSION_NATIVE_SECONDARY_LIB;
				}
				
				case 21: 
				{
					return SESSION_ADAPIPUBLIC_LIB;
				}
				
				case 31: 
				{
					return SESSION_TERMINAL_PRIMARY_LIB;
				}
				
				case 41: 
				{
					return SESSION_PACKCLIENT_PRIMARY_LIB;
				}
				
			}
			return new java.lang.StringBuilder().append("SessionWeigth=[").append(aWeight).append("] unknown.").toString();
		}
		
		// Set from the ADXMaskAppName setting by changlanteTorFolderSource.
		[LineNumberTable(new byte[] {156, 252, 98, 104})]
		internal virtual void  setADXMaskAppName(string aADXMaskAppName)
		{
			pADXMaskAppName = aADXMaskAppName;
		}
		
		[LineNumberTable(1651)]
		public virtual bool hasActiveRequest()
		{
			// True only while connect(context, reply) is running, because pConnectRequest is set
			// only there.
			return (pConnectRequest == null?0:1) != 0;
		}
		
		// Null outside connect(context, reply); callers in this class test hasActiveRequest first.
		[LineNumberTable(1352)]
		protected internal virtual evtarix.x3.comm.protocol.client.ILornetroRequest getActiveRequest()
		{
			return pConnectRequest;
		}
		
		[LineNumberTable(1372)]
		public virtual CLornetroContext getLornetroContext()
		{
			return pLornetroContext;
		}
		
		// Marks the session closed and detaches this client from its connection. The close
		// exception is memorized first, so runSendAction can later report through
		// getCloseException why the server is closed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 226, 97, 67, 104, 103, 104, 104, 132, 218, 227, 61, 130, 132, 104, 136, 105, 232, 69, 168})]
		protected internal override void  closeClient(bool aFromSameThread, com.lornetro.x3.comm.util.CCommException aCloseException)
		{
			int fromThread = aFromSameThread?1:0;
			memoCloseException(aCloseException);
			setServerNotConnected();
			// Clearing the context here means changeUserContext and the segment builders must not
			// run again until the next connect.
			pLornetroContext = null;
            evtarix.x3.comm.protocol.client.IConnClient currentConClient = getConnClient();
			if (currentConClient != null)
			{
				try
				{
					// A failure here is kept in the local variable only; the close goes on.
					com.lornetro.x3.comm.util.CActionSenderPool.removeSenderForClient(this);
				}
				catch (com.lornetro.x3.comm.util.CCommException e)
				{
					aCloseException = e;
				}
				// Only this client's own listener pair is removed here; other pushed listeners
				// stay with the connection object, which is dropped below.
				currentConClient.removeSegmentListner(this);
				currentConClient.removeExceptionListner(this);
				// end() is only called when a socket exists, so a client that never opened can
				// still be closed.
				if (currentConClient.hasSocket())
				{
					currentConClient.end(fromThread != 0);
				}
				// After this, hasConnClient is false. That is how connect notices that the server
				// closed during the handshake.
				setConnClient(null);
			}
		}
		
		// Runs the whole connect and returns the reply. A CCommException marks the reply NOT-OK
		// with status 59, tears down a socket that was opened, and is thrown again; other Java
		// exceptions are wrapped in a CANT_CONNECT CCommException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 207, 98, 136, 104, 113, 109, 109, 115, 127, 2, 120, 115, 124, 111, 205, 231, 70, 183, 249, 74, 121, 108, 113, 240, 61, 230, 73, 183, 114, 109, 168, 109, 173, 105, 210, 109, 173, 172, 110, 119, 204, 111, 39, 204, 237, 69, 236, 69, 141, 137, 109, 173, 221, 127, 13, 100, 109, 171, 113, 110, 110, 110, 116, 116, 112, 142, 102, 173, 109, 120, 124, 124, 146, 231, 72, 113, 113, 103, 105, 153, 169, 221, 127, 13, 100, 38, 136, 235, 71, 127, 20, 99, 136, 140, 113, 110, 110, 110, 121, 126, 112, 206, 139, 135, 105, 110, 140, 108, 140, 168, 105, 99, 136, 105, 103})]
		public virtual CLornetroReply connect(CLornetroContext aLornetroContext, evtarix.x3.comm.protocol.client.ILornetroRequest aLornetroRequest)
		{
			CLornetroReply lornetroReply;
			// Stored before anything else, because the segment builders and callbacks read
			// pLornetroContext.
			pLornetroContext = aLornetroContext;
			lornetroReply = (CLornetroReply) (object) aLornetroRequest.getLornetroReply();
			com.lornetro.tracecli.CTraceBuffer wTB;
			if (pTracer.isTraceCallsOn())
			{
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_CONNECT);
				wTB.appendDescr("OrderId", lornetroReply.getOrderId());
				wTB.appendDescr("Host", new string[] {pLornetroContext.getX3ServerCnxHostname()});
				wTB.appendDescr("Port", pLornetroContext.getX3ServerPort());
				wTB.appendDescr("SessionWeight", aLornetroContext.getX3SessionWeight());
				wTB.appendDescr("Lang", new string[] {aLornetroContext.getX3Language()});
				pTracer.trace(this, 1, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			// Clears the close exception left by an earlier session, so failure messages only
			// reflect this attempt.
			razCloseException();
			try
			{
				((CLornetroConfig) (object) pCommConfig).setConnectParams(pLornetroContext);
				// A null client type is handled like CLASSIC.
				if (getTypeClient() == null || (object) getTypeClient() == (object) evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.CLASSIC)
				{
					// The counter.node.on parameter decides whether the new node connection keeps
					// counters.
					setConnClient(new com.lornetro.x3.comm.protocol.CConnClientNode(pTracer, pCommConfig, pLornetroContext.getX3ServerCnxHostname(), pLornetroContext.getX3ServerPort(), pCommConfig.getBoolParam("counter.node.on"), USAGE_CLI_LORNETRO));
					// The protocol number starts from the config; a SetTechnoVers call during the
					// handshake can replace it.
					setRemoteProtocolNum(((CLornetroConfig) (object) pCommConfig).getConfigProtocolNum());
					// Per-connection tracing is on when the trace module filter accepts "node";
					// the same flag goes to the connection and to the segments this client builds.
					bool traceThisCommCli = pTracer.traceModuleFilter("node");
					getConnClient().setTraceThisConnection(traceThisCommCli);
					setTraceThisCommCli(traceThisCommCli);
					// Listener order counts here: the client itself is pushed first, then any
					// memorized listener, then the request. Removal takes off only the request's
					// pair after the handshake.
					getConnClient().pushSegmentListner(this);
					getConnClient().pushExceptionListner(this);
					if (pMemorizedSegmentListner != null)
					{
						// Listener that was set before the connection existed; it is pushed again
						// on every new connection.
						getConnClient().pushSegmentListner(pMemorizedSegmentListner);
					}
					getConnClient().pushSegmentListner(aLornetroRequest);
					getConnClient().pushExceptionListner(aLornetroRequest);
					// The connection is opened only after all listeners are pushed, so no early
					// segment misses them.
					getConnClient().open();
					com.lornetro.x3.comm.client.lornetro.CSequenclanteTor sequenclanteTor = new CSequenclanteTor(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
					// runSequence returns the reply to use from here on, and it replaces
					// lornetroReply.
					lornetroReply = (CLornetroReply) (object) sequenclanteTor.runSequence((CLornetroConfig) (object) pCommConfig, aLornetroContext, aLornetroContext.getX3SessionWeight(), lornetroReply);
					// The PID found by the sequence is stored, so listenSegment no longer reads a
					// PID from the first segment.
					setServerPID(sequenclanteTor.getPID());
					// Segment reading stays locked until the handshake sequence is done. Only
					// after that do the callbacks such as ND_SLF and ND_GFD reach the listeners.
					getConnClient().unlockSegmentReading();
					// Blocks until the request has its end response, so listener callbacks during
					// the handshake are done before the result is judged.
					aLornetroRequest.waitEndResponse(getConnClient());
					// If a callback closed the client during the handshake, the connection is gone
					// here, and the attempt is reported as failure 59.
					if (hasConnClient())
					{
						getConnClient().removeSegmentListner(aLornetroRequest);
						getConnClient().removeExceptionListner(aLornetroRequest);
						// Connected only when the reply is OK and carries no stop messages.
						setServerConnected((lornetroReply.isOk() && !lornetroReply.hasMessagesStop()?1:0) != 0);
					}
					else
					{
						pTracer.trace(this, "status code=" + lornetroReply.getStatus());
						string mess = buildMessCantConnect(aLornetroContext, lornetroReply.getMessage());
						lornetroReply.setStatusNOTOK(59, mess);
					}
					if (pTracer.isTraceCallsOn())
					{
						com.lornetro.tracecli.CTraceBuffer wTB2;
						wTB2 = pTracer.popTraceBuffer();
						wTB2.appendMethodName(LIB_METHOD_CONNECT);
						wTB2.append(LIB_CONNECT);
						wTB2.appendDescr(LIB_ISOK, lornetroReply.isOk());
						wTB2.appendDescr(LIB_HASCONN, hasConnClient());
						pTracer.trace(this, 1, wTB2);
						pTracer.pushTraceBuffer(wTB2);
					}
				}
				else
				{
                    // On this path the connect request is the one that listenSegment consults
                    // before its own node handling.
                    setCurrentRequest((com.lornetro.x3.comm.util.CCommRequestSeg) (object) aLornetroRequest);
					// Automate path: the request is made current first, so listenSegment can hand
					// segments to it before the standard node handling.
					automate = new evtarix.x3.comm.protocol.Automate(this);
                    connection = new evtarix.x3.comm.protocol.ConnClientNode(pLornetroContext.getX3ServerCnxHostname(), pLornetroContext.getX3ServerPort(), automate, pTracer);
					connection.setProtocolNum(((CLornetroConfig) (object) pCommConfig).getConfigProtocolNum());
					// The Automate and the connection refer to each other, so both links are set
					// before any segment is queued.
					automate.setConnection(connection);
					// The launch and connect segments are queued before the connection is opened.
					createStartExchange();
					// Only a connection of type IX3Connection is connected here; any other type
					// returns the reply unchanged and leaves the server not connected.
					if (connection is evtarix.x3.comm.protocol.client.IX3Connection)
					{
						// The wait is armed before connect() and waited on after it.
						armWaitForReply();
						((evtarix.x3.comm.protocol.client.IX3Connection) connection).connect();
						waitForReply();
						// connectExp is filled elsewhere when the Automate connection fails. Its
						// message becomes the reply status.
						if (connectExp != null)
						{
							lornetroReply.setStatusNOTOK(59, java.lang.Throwable.instancehelper_getMessage(connectExp));
						}
						else
						{
							if (hasConnClient())
								setServerConnected((lornetroReply.isOk() && !lornetroReply.hasMessagesStop()?1:0) != 0);
							else
							{
								pTracer.trace(this, "status code=" + lornetroReply.getStatus());
								string mess = buildMessCantConnect(aLornetroContext, lornetroReply.getMessage());
								lornetroReply.setStatusNOTOK(59, mess);
							}
						}
					}
				}
				return lornetroReply;
			}
			catch (com.lornetro.x3.comm.util.CCommException whyException)
			{
				// The stack trace goes to standard error before the reply is filled.
				java.lang.Throwable.instancehelper_printStackTrace(whyException);
				// The message combines the localized "can't connect" text with the exception's
				// localized message.
				string mess = buildMessCantConnect(aLornetroContext, whyException);
				if (pTracer.isTraceCallsOn())
				{
					CTraceBuffer wTB2 = pTracer.popTraceBuffer();
					wTB2.appendMethodName(LIB_METHOD_CONNECT);
					wTB2.append(LIB_NOTCONNECTED);
					wTB2.appendDescr(LIB_MESSAGE, new string[] {mess});
					wTB2.appendDescr(LIB_EXCEPTION, new string[] {com.lornetro.util.CException.eMiniInString(whyException)});
					pTracer.trace(this, 1, wTB2);
					pTracer.pushTraceBuffer(wTB2);
				}
				lornetroReply.setStatusNOTOK(59, mess);
				// Sets the disconnected state before tearing down, and only touches a connection
				// that got as far as a socket.
				setServerNotConnected();
				evtarix.x3.comm.protocol.client.IConnClient aConnClient = getConnClient();
				if (aConnClient != null && aConnClient.getSocket() != null)
				{
					// The connection is ended and its listener lists emptied before it is dropped,
					// so a later connect starts from a new connection.
					getConnClient().end();
					getConnClient().razSegmentListeners();
					getConnClient().razExceptionListeners();
					setConnClient(null);
				}

                throw whyException;
			}
			catch (System.Exception caught)
			{
				// IKVM maps the caught .NET exception to a Java exception when it can.
				java.lang.Exception whyException = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// A null mapping means the caught exception is not a Java exception, so it is
				// thrown again unchanged.
				if (whyException == null) throw;
				java.lang.Throwable.instancehelper_printStackTrace(whyException);
				((com.lornetro.x3.comm.util.CCommReply) lornetroReply).setStatusNOTOK(whyException);
				setServerNotConnected();
                // Callers get a CANT_CONNECT CCommException whose text is the original exception's
                // toString.
                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_CONNECT, whyException, java.lang.Throwable.instancehelper_toString(whyException));
			}
		}
		
		// Queues two segments with the Automate in this order: the launch segment first, then the
		// connect segment.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 157, 66, 104, 141, 104, 111})]
		protected internal virtual void  createStartExchange()
		{
			com.lornetro.x3.comm.protocol.CSegment wSegment;
			wSegment = getSegmentLaunchServer();
			automate.askWriteSegment(wSegment);
			wSegment = getSegmentConnectLornetro();
			automate.askWriteSegment(wSegment);
			return ;
		}
		
		// Uses the exception's localized message as the extra text of the "can't connect" message.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(504)]
		private string buildMessCantConnect(CLornetroContext aLornetroContext, com.lornetro.x3.comm.util.CCommException e)
		{
			return buildMessCantConnect(aLornetroContext, java.lang.Throwable.instancehelper_getLocalizedMessage(e));
		}
		
		// Builds the binary launch segment: a command byte, a total-length byte, then three
		// length-prefixed fields holding the OS user, the OS user again, and the password.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 10, 162, 163, 99, 109, 159, 7, 100, 131, 103, 131, 103, 163, 163, 114, 132, 116, 120, 223, 3, 227, 61, 99, 116, 155, 114, 103, 105, 132, 101, 38, 168, 102, 38, 168, 102, 38, 136, 140, 102, 38, 136, 140, 103, 38, 136, 109, 149})]
		protected internal virtual com.lornetro.x3.comm.protocol.CSegment getSegmentLaunchServer()
		{
			// Stays null until the final size is known below.
			byte[] buffer = (byte[]) null;
			int cmdCodeConnect = 7;
			com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE securityMode;
			securityMode = pCommConfig.getSecuredConnectionMode();
			// The command code follows the security mode: 7 plain, 107 SSL, 207 TLS, 307 mutual
			// TLS. An unknown mode falls back to 7.
			if ((object) securityMode == (object) com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.SSL)
			{
				cmdCodeConnect = 107;
			}
			else if ((object) securityMode == (object) com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.TLS)
			{
				cmdCodeConnect = 207;
			}
			else if ((object) securityMode == (object) com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.MUTUAL_TLS)
			{
				cmdCodeConnect = 307;
			}
			else
			{
				cmdCodeConnect = 7;
			}
			// getBytes without a charset uses the platform default encoding, so non-ASCII user
			// names depend on the host.
			byte[] tabUser = java.lang.String.instancehelper_getBytes(pLornetroContext.getOSUserId());
			byte[] tabPass = null;
			try
			{
				// An empty password is sent as a zero-length field. Otherwise it goes through
				// CCrypton.X3CryptPrefixedString, and any failure becomes CCommException 59.
				tabPass = java.lang.String.instancehelper_length(pLornetroContext.getOSPassword()) <= 0?new byte[0]:java.lang.String.instancehelper_getBytes(com.lornetro.util.encoder.CCrypton.X3CryptPrefixedString(pLornetroContext.getOSPassword()));
			}
			catch (System.Exception caught)
			{
				java.lang.Exception whyException = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (whyException == null) throw;
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_CONNECT, new java.lang.StringBuilder().append("OS Password invalid ").append(java.lang.Throwable.instancehelper_getMessage(whyException)).toString());
			}
			// Example: a 5-byte user and a 10-byte password give lLength = 1+5+1+5+1+10 = 23 and a
			// buffer of 2+23 = 25 bytes. Every length goes through intToOneByte, so each must fit
			// in a single byte.
			int lLength = 1 + tabUser.Length + 1 + tabUser.Length + 1 + tabPass.Length;
			int bufLen = 2 + lLength;
			buffer = new byte[bufLen];
			int bPos = 0;
			// The command code depends on the security mode chosen above.
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, com.lornetro.util.CBytesFacilities.intToOneByte(cmdCodeConnect));
			// The length byte covers everything after the first two bytes.
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, com.lornetro.util.CBytesFacilities.intToOneByte(lLength));
			// First user field, length byte then bytes.
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, com.lornetro.util.CBytesFacilities.intToOneByte(tabUser.Length));
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, tabUser);
			// Second user field, the same bytes as the first.
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, com.lornetro.util.CBytesFacilities.intToOneByte(tabUser.Length));
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, tabUser);
			// Password field; zero length when no password is set.
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, com.lornetro.util.CBytesFacilities.intToOneByte(tabPass.Length));
			bPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, bPos, tabPass);
			// The segment's trace flag follows the per-connection flag set in connect.
			return new com.lornetro.x3.comm.protocol.CSegmentBinary(pTracer, mustTraceThisCommCli(), buffer);
		}
		
		// Builds the text connect segment: newline-separated fields encoded as UTF-8, in the order
		// folder, protocol, language, user, password, date, context, port, OS user, OS password,
		// internal weight, two empty fields, runtime host, runtime port, a constant 0 and the
		// runtime flag.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 29, 98, 131, 108, 173, 218, 149, 218, 186, 218, 186, 103, 140, 104, 109, 146, 106, 138, 135, 111, 114, 159, 7, 177, 186, 186, 218, 112, 106, 138, 149, 149, 145, 157, 191, 12, 3, 99, 148, 149})]
		private com.lornetro.x3.comm.protocol.CSegment getSegmentConnectLornetro()
		{
			byte[] buffer = (byte[]) null;
			// The initial capacity only sizes the builder; longer content still fits.
			java.lang.StringBuilder sb = new java.lang.StringBuilder(384);
            CLornetroConfig cConfig = (CLornetroConfig) (object) pCommConfig;
			sb.append(pLornetroContext.getX3FolderCnx()).append('\n');
			// The protocol is sent in the server-side string form kept by the base.
			string preReq = getRemoteProtocolNumSrv();
			sb.append(preReq).append('\n');
			sb.append(pLornetroContext.getX3Language()).append('\n');
			sb.append(pLornetroContext.getX3UserId()).append('\n');
			sb.append(pLornetroContext.getX3Password()).append('\n');
			sb.append(pLornetroContext.getX3Date()).append('\n');
			// The converted weight is used twice: for the context prefix and as its own field
			// further down.
			int internalSessionWeight = com.lornetro.x3.comm.client.lornetro.CSequenclanteTor.sessionWeigthToInternalSessionWeigth(pLornetroContext.getX3SessionWeight());
			// The context limit defaults to 250 characters. It can be changed with the system
			// property contextMaxSize. A value that is not an integer makes parseInt throw
			// NumberFormatException out of this method.
			int maxContSize = 250;
			if (java.lang.System.getProperty("contextMaxSize") != null)
			{
				maxContSize = java.lang.Integer.parseInt(java.lang.System.getProperty("contextMaxSize"));
			}
			// The context is the weight prefix followed by the config's parameters.
			string context = buildContext(internalSessionWeight);
			int contextSize = java.lang.String.instancehelper_length(context);
			// A context at or over the limit keeps everything up to "info=" and replaces the rest
			// with "info=overflow". The removed text is kept in infoOverflow. Example: a
			// 300-character context with "info=" at index 40 keeps 40 characters plus the marker,
			// and infoOverflow holds the characters from index 45. A context with no "info=" is sent
			// whole.
			int infopos = java.lang.String.instancehelper_indexOf(context, "info=");
			if (contextSize >= maxContSize && infopos >= 0)
			{
				infoOverflow = java.lang.String.instancehelper_substring(context, infopos + 5);
				context = new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(context, 0, infopos)).append("info=overflow").toString();
			}
			// The context goes in after any overflow trimming, so the server sees "info=overflow"
			// in its place.
			sb.append(context).append('\n');
			sb.append(pLornetroContext.getX3ServerPort()).append('\n');
			sb.append(pLornetroContext.getOSUserId()).append('\n');
			sb.append(pLornetroContext.getOSPassword()).append('\n');
			sb.append(internalSessionWeight).append('\n');
			// Two empty fields hold their positions in the sequence.
			sb.append('\n');
			sb.append('\n');
			sb.append(cConfig.getRuntimeActiveHost()).append('\n');
			sb.append(cConfig.getRuntimeActivePort()).append('\n');
			// A constant 0 field followed by the runtime flag as '0' or '1'.
			sb.append('0').append('\n');
			sb.append((!cConfig.isRuntimeOn()?'0':'1')).append('\n');
			try
			{
				// Encoding failure becomes a CANT_SEND CCommException.
				buffer = java.lang.String.instancehelper_getBytes(sb.toString(), "UTF-8");
			}
			catch (System.Exception caught)
			{
				java.lang.Exception whyException = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (whyException == null) throw;
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, whyException, "can't build LornetroStartReq");
			}
			return new com.lornetro.x3.comm.protocol.CSegmentBinary(pTracer, mustTraceThisCommCli(), buffer);
		}
		
		// Every exception, Java or not, becomes a NOT-OK status on the reply, so this overload
		// never throws.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 150, 66, 137, 188, 3, 98, 136})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply deconnect(CLornetroReply aLornetroReply)
		{
			CLornetroRequest lornetroCliRequest;
			try
			{
				lornetroCliRequest = new CLornetroRequest(this, aLornetroReply);
				aLornetroReply = (CLornetroReply) (object) deconnect((evtarix.x3.comm.protocol.client.ILornetroRequest) lornetroCliRequest);
			}
			catch (System.Exception caught)
			{
				// Maps to System.Exception rather than java.lang.Exception, so every caught
				// exception ends up in the reply.
				System.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(e);
			}
			return aLornetroReply;
		}
		
		// Sends the disconnect action only when the server is connected and the Automate holds no
		// exceptions; otherwise the reply comes back unchanged. An unexpected exception forces
		// closeClientFromOtherThread in finally.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 145, 65, 67, 136, 113, 109, 109, 109, 147, 105, 141, 111, 205, 158, 137, 103, 168, 110, 109, 109, 109, 115, 111, 173, 242, 71, 103, 40, 231, 57, 104, 99, 233, 69, 103})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply deconnect(evtarix.x3.comm.protocol.client.ILornetroRequest aLornetroRequest, bool deconnectionInThisThread)
		{
			int fromThread = (deconnectionInThisThread?1:0);
			CLornetroReply lornetroReply = (CLornetroReply) (object) aLornetroRequest.getLornetroReply();
			com.lornetro.tracecli.CTraceBuffer wTB;
			if (pTracer.isTraceCallsOn())
			{
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_DECONNECT);
				wTB.append(LIB_WANTDECONNECT);
				wTB.appendDescr(LIB_IS_CONNECTED, isServerConnected());
				if (isServerConnected())
				{
					wTB.append(LIB_FORCE_TIMEWAITMINI);
				}
				pTracer.trace(this, 1, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			// ok stays false only when an exception other than CCommException escapes. Only that
			// case forces the client to close in finally.
			bool ok = false;
			try
			{
				// A null Automate means the classic path; an Automate holding exceptions sends
				// nothing.
				if (automate == null || automate.getListException().size() == 0)
				{
					if (isServerConnected())
					{
						// Disconnect uses the minimum wait time, so a server that doesn't answer
						// does not hold the caller for the full reply timeout.
						aLornetroRequest.setTimeWaitMini();
						// The boolean tells the request whether to send on this thread.
						aLornetroRequest.sendAction(fromThread != 0);
					}
					if (pTracer.isTraceCallsOn())
					{
						com.lornetro.tracecli.CTraceBuffer wTB2;
						wTB2 = pTracer.popTraceBuffer();
						wTB2.appendMethodName(LIB_METHOD_DECONNECT);
						wTB2.append(LIB_DECONNECTED);
						wTB2.appendDescr(LIB_ISOK, lornetroReply.isOk());
						pTracer.trace(this, 1, wTB2);
						pTracer.pushTraceBuffer(wTB2);
					}
				}
				CLornetroReply finalResult = lornetroReply;
				ok = true;
				return finalResult;
			}
			catch (com.lornetro.x3.comm.util.CCommException)
			{
				ok = true;
				throw;
			}
			finally
			{
				if (!ok)
				{
					closeClientFromOtherThread();
				}
			}
		}
		
		// Closes with no close exception, so later sends report a closed server without a cause.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 219, 162, 118})]
		private void  closeClientFromOtherThread()
		{
			// Passes the negation of FROM_SAME_THREAD, unlike listenCCommException, which passes
			// it unchanged.
			closeClient((!FROM_SAME_THREAD?1:0) != 0, (com.lornetro.x3.comm.util.CCommException) null);
			return ;
		}
		
		// Dispatches one setting by id, ignoring case. ADXSupVers and any unmatched id are also
		// copied into the active request's reply. The named-user ids only update nbSessionPrimary,
		// and InfoOverflow only adds a property to areply.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {158, 69, 98, 115, 114, 115, 114, 115, 114, 115, 127, 12, 183, 115, 109, 117, 115, 111, 115, 239, 71, 149})]
		protected internal virtual void  executeOneSessionSetting(CStructProperty aStructProperty, CLornetroCallUiReply areply)
		{
			if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), CHG_APP_NAME))
			{
				// The value becomes the mask app name and, during connect, the reply's changed
				// folder source.
				changlanteTorFolderSource(aStructProperty.getStrValue());
			}
			else
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), CHG_USER_CONTEXT))
				{
					changeUserContext(aStructProperty.getStrValue());
				}
				else
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), CHG_STYLE_FILE))
					{
						changeStylesContext(aStructProperty.getStrValue());
					}
					else
					{
						if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), INFOOVERFLOW))
						{
							getTracer().trace(new java.lang.StringBuilder().append("infoOverFlow ").append(getOverFlowInfo()).toString());
							// A null overflow is still added as the property value.
							areply.addProperty(INFOOVERFLOW, getOverFlowInfo());
						}
						else
						{
							if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), ADXSUPVERS))
							{
								// Stored on the client before being copied to the reply, so
								// isSupVersCompliant can use it.
								setSupervisorVerson(aStructProperty.getStrValueNotNull());
								setOneSessionSetting(aStructProperty.getId(), aStructProperty.getStrValueNotNull());
							}
							else
							{
								if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), ADXNAMEDUSER))
								{
									// getIntValue gives the count.
									setNbSessionPrimaryr(aStructProperty.getIntValue());
								}
								else
								{
									if (java.lang.String.instancehelper_equalsIgnoreCase(aStructProperty.getId(), ADXNAMEDUSED))
									{
										setNbSessionPrimaryr(aStructProperty.getIntValue());
									}
									else
									{
										setOneSessionSetting(aStructProperty.getId(), aStructProperty.getStrValueNotNull());
									}
								}
							}
						}
					}
				}
			}
			return ;
		}
		
		// Runs every setting through executeOneSessionSetting and returns one no-response reply
		// with UIAction=SessionSettings, to which InfoOverflow can add a property. Example: a list
		// of 4 elements processes elements 1 to 3 and traces nbSettings=3.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(new byte[] {158, 129, 98, 136, 112, 109, 109, 112, 112, 173, 131, 109, 113, 104, 143, 112, 110, 110, 127, 1, 113, 206, 138, 101, 102})]
		protected internal virtual CLornetroCallUiReply executeAllSessionSettings(java.util.ArrayList aListOfProperties)
		{
			int size = aListOfProperties.size();
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_EXEC_SET_SESSIONSETTINGS);
				wTB.appendDescr(LIB_NB_SETTINGS, size - 1);
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			// Element 0 is skipped; on the ND_SLF path that slot holds the property read as the
			// action id.
			int i = 1;
			CLornetroCallUiReply areply = CLornetroCallUiReply.newNoResponse(pTracer);
			areply.addProperty(ID_UIACTION, CALLUI_ACTION_SESSION_SETTINGS);
			while (i < size)
			{
				CStructProperty property = (CStructProperty) (object) aListOfProperties.get(i);
				if (pTracer.traceLevelFilter(9))
				{
					com.lornetro.tracecli.CTraceBuffer wTB2;
					wTB2 = pTracer.popTraceBuffer();
					wTB2.appendMethodName(LIB_METHOD_EXEC_SET_ONESESSIONSETTING);
					wTB2.appendDescr(property.getId(), new string[] {property.getStrValue()});
					pTracer.trace(this, 9, wTB2);
					pTracer.pushTraceBuffer(wTB2);
				}
				executeOneSessionSetting(property, areply);
				++i;
			}
			return areply;
		}
		
		// Same handling as session settings, so the reply's UIAction still reads SessionSettings.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(1121)]
		protected internal virtual CLornetroCallUiReply executeAllWindFeaturesSettings(java.util.ArrayList aListOfProperties)
		{
			return executeAllSessionSettings(aListOfProperties);
		}
		
		// Reads the idle limit from element 1 and the automatic limit from element 2; a list with
		// fewer than 3 elements makes ArrayList.get throw. Returns the shared OK reply.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(new byte[] {158, 97, 66, 142, 109, 106, 200, 142, 239, 72, 106, 200, 112, 109, 109, 115, 115, 112, 205})]
		internal virtual CLornetroCallUiReply executeCallUiSetHangHup(java.util.ArrayList aListOfProperties)
		{
			com.lornetro.x3.comm.protocol.CStructProperty structProperty = (CStructProperty) (object) aListOfProperties.get(1);
			// Stored first through the setter, then brought back to -1 when not positive.
			setMaxTimeBeforeHangUp(structProperty.getIntValue());
			// Zero or negative turns the idle hang-up off (-1).
			if (pMaxTimeBeforeHangUp < 1)
			{
				pMaxTimeBeforeHangUp = - 1;
			}
			structProperty = (CStructProperty) (object) aListOfProperties.get(2);
			// One is added before the check. Example: 0 becomes 1 and is kept, 30 becomes 31, and
			// -1 becomes 0, which is then turned into -1 (off).
			pMaxTimeBeforeAutomaticHangUp = structProperty.getIntValue() + 1;
			if (pMaxTimeBeforeAutomaticHangUp < 1)
			{
				pMaxTimeBeforeAutomaticHangUp = - 1;
			}
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_EXEC_SET_HANGUP);
				wTB.appendDescr("MaxTimeBeforeHangUp", pMaxTimeBeforeHangUp);
				wTB.appendDescr("MaxTimeBeforeAutomaticHangUp", pMaxTimeBeforeAutomaticHangUp);
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return CLornetroCallUiReply.OK;
		}


		// Handles SetTechnoVers: every property is stored as a session setting under its prefixed
		// id, the Protocol property also sets the remote protocol number, and the reply reports
		// component id, technical version and the protocol number now in use.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(new byte[] {158, 85, 66, 136, 202, 99, 99, 104, 238, 70, 127, 3, 137, 235, 70, 146, 105, 252, 71, 227, 58, 99, 148, 15, 200, 242, 72, 107, 101, 166, 100, 172, 110, 210, 146, 120, 152})]
		protected internal virtual CLornetroCallUiReply executeCallUiSetTechnovers(java.util.ArrayList aListOfProperties)
		{
			int size = aListOfProperties.size();
			traceSetTechnoVersNbProp(size - 1);
			int technoProtocolFound = 0;
			int i = 1;
			while (i < size)
			{
				com.lornetro.x3.comm.protocol.CStructProperty structProperty = (CStructProperty) (object) aListOfProperties.get(i);
				// Prefixing happens before the compare, so the server sends the bare id
				// "Protocol".
				string id = new java.lang.StringBuilder().append(TECHNO_PREFIX).append(structProperty.getId()).toString();
				string value = structProperty.getStrValueNotNull();
				traceTechnoVersProperty(id, value);
				// The compare ignores case, so "PROTOCOL" also matches.
				if (java.lang.String.instancehelper_equalsIgnoreCase(TECHNO_PROTOCOL, id))
				{
					try
					{
						// A protocol value that can't be converted is reported as CCommException
						// 58, and the remaining properties are not processed.
						setRemoteProtocolNumSrv(value);
						technoProtocolFound = 1;
					}
					catch (System.Exception caught)
					{
						java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (e == null) throw;
						string mess = getLornetroResources().getMessage("cant.convert.verstonumber", new object[] {value == null?"null":value});
						throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_EXEC_NODE, e, mess);
					}
				}
				// Every property is forwarded, Protocol included; with no active request the
				// forward is dropped.
				setOneSessionSetting(id, value);
				++i;
			}
			if (technoProtocolFound == 0)
			{
				// Without a Protocol property, the protocol number falls back to 140007.
				setRemoteProtocolNum(140007);
			}
			CLornetroCallUiReply areply = CLornetroCallUiReply.newNoResponse(pTracer);
			areply.addProperty(ID_UIACTION, CALLUI_ACTION_TECHNOVERS);
			areply.addProperty(ID_ID, COMPONENT_ID);
			// The version comes from the config's UI parameters.
			areply.addProperty(ID_VERSION, getLornetroConfig().getUiParamTechnicalVersion());
			// Reports the number after any change above, or the fallback.
			areply.addProperty(ID_PROTOCOL, java.lang.String.valueOf(getRemoteProtocolNum()));
			return areply;
		}


		// Answers OK without reading the properties; the method is virtual, so a subclass can
		// supply the transfer.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(ZLjava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(1176)]
		internal virtual CLornetroCallUiReply executeCallUiGetFile(bool aAlways, java.util.ArrayList aListOfProperties)
		{
			return CLornetroCallUiReply.OK;
		}
		
		// Answers OK without reading the properties; it is virtual like the GetFile handler.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(ZLjava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(1199)]
		internal virtual CLornetroCallUiReply executeCallUiPutFile(bool aAlways, java.util.ArrayList aListOfProperties)
		{
			return CLornetroCallUiReply.OK;
		}
		
		// Answers OK without reading the properties.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(1187)]
		protected internal virtual CLornetroCallUiReply executeCallUiOpenFile(java.util.ArrayList aListOfProperties)
		{
			return CLornetroCallUiReply.OK;
		}
		
		// Stores the value as is; only executeCallUiSetHangHup turns values below 1 into -1. Any
		// value at or below 0 keeps the mustHangUp check off.
		[LineNumberTable(new byte[] {156, 244, 66, 104})]
		public virtual void  setMaxTimeBeforeHangUp(int value)
		{
			pMaxTimeBeforeHangUp = value;
		}
		
		// Traces the number of SetTechnoVers properties, element 0 left out.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 197, 66, 112, 109, 109, 110, 112, 143})]
		private void  traceSetTechnoVersNbProp(int aSize)
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_EXEC_SET_TECHNOVERS);
				wTB.appendDescr(LIB_NB_SETTINGS, aSize);
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return ;
		}
		
		// Traces one prefixed SetTechnoVers id with its value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 194, 130, 112, 109, 109, 115, 112, 143})]
		private void  traceTechnoVersProperty(string wId, string wValue)
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_EXEC_SET_TECHNOVERS);
				wTB.appendDescr(wId, new string[] {wValue});
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return ;
		}
		
		// Writes into the connect request's reply; outside connect there is no active request and
		// the setting is dropped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 240, 162, 105, 109, 139})]
		protected internal virtual void  setOneSessionSetting(string aId, string aValue)
		{
			if (hasActiveRequest())
			{
				com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = (CLornetroReply) (object) getActiveRequest().getLornetroReply();
				aLornetroReply.setOneSessionSetting(aId, aValue);
			}
			return ;
		}
		
		// Casts the base config back to the type set by setConfig.
		[LineNumberTable(1362)]
		public virtual CLornetroConfig getLornetroConfig()
		{
			return (CLornetroConfig) (object) pCommConfig;
		}
		
		// The mask app name is kept on the client even when no request is active; the reply is
		// told only during connect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 3, 66, 136, 105, 109, 138})]
		protected internal virtual void  changlanteTorFolderSource(string aLornetroFolderSource)
		{
			setADXMaskAppName(aLornetroFolderSource);
			if (hasActiveRequest())
			{
				com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = (CLornetroReply) (object) getActiveRequest().getLornetroReply();
				aLornetroReply.setChangedLornetroFolderSource(aLornetroFolderSource);
			}
			return ;
		}
		
		// Splits the value on ';' and applies tokens in order as user id, language, profile and
		// date, stopping at the first missing token. StringTokenizer skips empty tokens, so
		// "U1;;P2" applies U1 as user and P2 as language. A change goes into the reply only when
		// the context reports it as changed and a request is active.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 249, 130, 131, 99, 99, 99, 132, 105, 141, 206, 109, 202, 112, 99, 100, 201, 109, 202, 112, 99, 100, 201, 109, 202, 112, 99, 100, 201, 106, 202, 112, 100, 100, 233, 75, 115, 110, 110, 111, 111, 111, 112, 113, 176})]
		protected internal virtual void  changeUserContext(string aAguments)
		{
			com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = null;
			int changedLornetroUserId = 0;
			int changedLornetroLang = 0;
			int changedLornetroProfileId = 0;
			int changedLornetroDate = 0;
			if (hasActiveRequest())
			{
				aLornetroReply = (CLornetroReply) (object) getActiveRequest().getLornetroReply();
			}
			java.util.StringTokenizer st = new java.util.StringTokenizer(aAguments, ";");
			if (st.hasMoreTokens())
			{
				string idKey = st.nextToken();
				// getLornetroContext() must not be null here. It is null after closeClient or
				// releaseRefs.
				if (getLornetroContext().changeX3UserId(idKey))
				{
					changedLornetroUserId = 1;
					if (aLornetroReply != null)
					{
						aLornetroReply.setChangedLornetroUserId(idKey);
					}
				}
				if (st.hasMoreTokens())
				{
					idKey = st.nextToken();
					if (getLornetroContext().changeX3Language(idKey))
					{
						changedLornetroLang = 1;
						if (aLornetroReply != null)
						{
							aLornetroReply.setChangedLornetroLang(idKey);
						}
					}
					if (st.hasMoreTokens())
					{
						idKey = st.nextToken();
						if (getLornetroContext().changeX3Profil(idKey))
						{
							changedLornetroProfileId = 1;
							if (aLornetroReply != null)
							{
								aLornetroReply.setChangedLornetroProfileId(idKey);
							}
						}
						if (st.hasMoreTokens())
						{
							idKey = st.nextToken();
							if (getLornetroContext().changeX3Date(idKey))
							{
								changedLornetroDate = 1;
								if (aLornetroReply != null)
								{
									aLornetroReply.setChangedLornetroDate(idKey);
								}
							}
						}
					}
				}
			}
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName("changeUserContext");
				wTB.appendDescr("ChangedLornetroUserId", changedLornetroUserId != 0);
				wTB.appendDescr("ChangedLornetroLang", changedLornetroLang != 0);
				wTB.appendDescr("ChangedLornetroProfileId", changedLornetroProfileId != 0);
				wTB.appendDescr("ChangedLornetroDate", changedLornetroDate != 0);
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return ;
		}
		
		// Passes the style file name to the connect request's reply; without an active request the
		// name is dropped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 255, 66, 105, 109, 138})]
		protected internal virtual void  changeStylesContext(string aFileName)
		{
			if (hasActiveRequest())
			{
				com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = (CLornetroReply) (object) getActiveRequest().getLornetroReply();
				aLornetroReply.setChangedStylesFileName(aFileName);
			}
			return ;
		}
		
		// Null until a context overflowed in getSegmentConnectLornetro or setOverFlowInfo was
		// called.
		[LineNumberTable(1464)]
		public virtual string getOverFlowInfo()
		{
			return infoOverflow;
		}
		
		// Set from the ADXSupVers setting; an empty value makes the version unknown again.
		[LineNumberTable(new byte[] {156, 220, 130, 104})]
		protected internal virtual void  setSupervisorVerson(string aSupervisorVerson)
		{
			pSupervisorVerson = aSupervisorVerson;
		}
		
		// Named-user count; 0 makes isNamedUser true.
		[LineNumberTable(new byte[] {156, 242, 98, 104})]
		public virtual void  setNbSessionPrimaryr(int nbSessionPrimary)
		{
			this.nbSessionPrimary = nbSessionPrimary;
		}
		
		// Returns the connection held by the base; it may be null after closeClient.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1413)]
		protected internal override evtarix.x3.comm.protocol.client.IConnClient getConnClientNode()
		{
			return getConnClient();
		}
		
		// The prefix comes from CSequenclanteTor for the internal weight, followed by the config's
		// context parameters.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 21, 130, 140, 169, 152})]
		private string buildContext(int aInternalSessionWeight)
		{
			java.lang.StringBuilder st = new java.lang.StringBuilder(128);
			CSequenclanteTor.addContextPrefixInSB(st, aInternalSessionWeight);
			st.append(((CLornetroConfig) (object) getCommConfig()).buildaAdxCtxParams());
			return st.toString();
		}
		
		// Only a remote socket close closes the client; every CCommException is reported as
		// handled by returning true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 214, 66, 203, 142})]
		protected internal virtual bool listenCCommException(com.lornetro.x3.comm.util.CCommException e)
		{
			if (e.getWhy() == CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE)
			{
				closeClient(FROM_SAME_THREAD, e);
			}
			return true;
		}
		
		// Builds a local path from client.local.path, a separator, '~' and session.username.
		// Example: "/data" and "u1" give "/data/~u1" where the separator is '/'; with no path set
		// the result is "~u1". A null user name appends the text "null".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 248, 162, 105, 114, 100, 169, 127, 0, 141, 106, 146, 137})]
		protected internal virtual string getUserHomePath()
		{
			java.lang.StringBuilder filePath;
			filePath = new java.lang.StringBuilder(64);
			string first;
			first = pCommConfig.getParam("client.local.path");
			if (first != null)
			{
				filePath.append(first);
			}
			// A separator is added only when the path is not empty and does not already end with
			// one.
			if (filePath.length() > 0 && filePath.charAt(filePath.length() - 1) != java.io.File.separatorChar)
			{
				filePath.append(java.io.File.separatorChar);
			}
			filePath.append('~');
			string second;
			second = pCommConfig.getParam("session.username");
			filePath.append(second);
			return filePath.toString();
		}
		
		// Compared case-sensitively.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1707)]
		protected internal virtual bool isGlobalCallUi(string aActionId)
		{
			// SetTechnoVers is handled even when no request is active. Every other call-UI action
			// needs an active request.
			return java.lang.String.instancehelper_equals(CALLUI_ACTION_TECHNOVERS, (object) aActionId);
		}
		
		// Matches the action id exactly and case-sensitively; an unknown id gets the shared KO
		// reply.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Ljava/lang/String;Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroCallUiReply;")]
		[LineNumberTable(new byte[] {158, 114, 66, 110, 107, 110, 107, 110, 235, 69, 110, 171, 110, 108, 110, 108, 110, 108, 110, 108, 110, 203})]
		protected internal virtual CLornetroCallUiReply executeCallUi(string aActionId, java.util.ArrayList aListOfProperties)
		{
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_SESSION_SETTINGS))
			{
				return executeAllSessionSettings(aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_WINDFEATURES_SETTINGS))
			{
				return executeAllWindFeaturesSettings(aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_SETHANGUP))
			{
				return executeCallUiSetHangHup(aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_TECHNOVERS))
			{
				return executeCallUiSetTechnovers(aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_GETFILEALWAYS))
			{
				return executeCallUiGetFile(true, aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_GETFILE))
			{
				return executeCallUiGetFile(false, aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_PUTFILEALWAYS))
			{
				return executeCallUiPutFile(true, aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_PUTFILE))
			{
				return executeCallUiPutFile(false, aListOfProperties);
			}
			if (java.lang.String.instancehelper_equals(aActionId, CALLUI_ACTION_OPENFILE))
			{
				return executeCallUiOpenFile(aListOfProperties);
			}
			return CLornetroCallUiReply.KO;
		}
		
		// Answers a parameter request: the key is the first value of the first extend, its value
		// comes from the config's UI parameters, and both are written back as a reply segment. An
		// extend of another kind gets the key "???" and a fixed error text.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 195, 98, 174, 103, 105, 206, 149, 199, 115, 109, 109, 109, 147, 116, 112, 205, 209, 138, 255, 1, 71, 227, 58, 99, 103, 191, 2, 145})]
		protected internal virtual bool listenNodeND_GFD(CSegmentNode aSegmentNode)
		{
			CNodeExtend nodeExtend;
			// The segment is cast to CSegmentNodeExtended, so a node of another type would throw
			// here.
			nodeExtend = ((com.lornetro.x3.comm.protocol.CSegmentNodeExtended) (object) aSegmentNode).getNodeExtend(0);
			string keyParam;
			keyParam = "???";
			string value;
			if (nodeExtend is com.lornetro.x3.comm.protocol.CNodeExtendProperties)
			{
				keyParam = ((com.lornetro.x3.comm.protocol.CNodeExtendProperties) nodeExtend).getValue(0);
				value = ((CLornetroConfig) (object) pCommConfig).getUiParamValue(keyParam);
			}
			else
			{
				value = "Can't read Param Key in the extend.";
			}
			com.lornetro.tracecli.CTraceBuffer wTB;
			if (pTracer.traceLevelFilter(9))
			{
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_LISTEN_ND_GFD);
				wTB.append(LIB_GETUI);
				wTB.appendDescr(keyParam, new string[] {value});
				aSegmentNode.addDescrFullInTB(wTB, pTracer.getLevel());
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			com.lornetro.x3.comm.protocol.CSegmentReplyProperties remoteReply;
			// The reply is built even when the key could not be read, so the server always gets an
			// answer.
			remoteReply = new com.lornetro.x3.comm.protocol.CSegmentReplyProperties(pTracer, true, keyParam, value);
			try
			{
				// The segment is marked auto-replied only after the write succeeded. A failed
				// write marks the session disconnected and throws CCommException 4.
				writeSegment(remoteReply, false);
				aSegmentNode.setAutoReplied();
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				setServerNotConnected();
				string mess;
				mess = getLornetroResources().getMessage("cant.send.automatic.node.reply", new object[] {"ND_GFD"});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, e, mess);
			}
			return true;
		}
		
		// Runs a call-UI action named by the first extend property and writes its reply segment.
		// The action runs only when it is global or a connect request is active; otherwise, or
		// when the extend carries no properties, the KO reply is sent.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 169, 98, 103, 135, 142, 108, 136, 138, 169, 115, 105, 110, 110, 110, 121, 120, 106, 113, 206, 210, 239, 72, 240, 69, 138, 255, 1, 71, 227, 58, 99, 103, 191, 2, 177})]
		protected internal virtual bool listenNodeND_SLF(CSegmentNode aSegmentNode)
		{
			string actionId;
			actionId = CALLUI_UNKNOWN;
			CLornetroCallUiReply areply;
			areply = CLornetroCallUiReply.KO;
			CNodeExtend nodeExtend;
			nodeExtend = ((com.lornetro.x3.comm.protocol.CSegmentNodeExtended) (object) aSegmentNode).getNodeExtend(0);
			if (nodeExtend is com.lornetro.x3.comm.protocol.CNodeExtendProperties)
			{
				CNodeExtendProperties nodeExtendProperties;
				nodeExtendProperties = (CNodeExtendProperties) nodeExtend;
				CStructProperty structActionId;
				structActionId = nodeExtendProperties.getOneProperty(0);
				// This property holds the action id; the full property list, this element
				// included, goes to executeCallUi.
				actionId = structActionId.getStrValue();
				if (pTracer.traceLevelFilter(9))
				{
					// The path is computed only for the trace.
					string path = getUserHomePath();
					CTraceBuffer wTB;
					wTB = pTracer.popTraceBuffer();
					wTB.appendMethodName(LIB_METHOD_LISTEN_ND_SLF);
					wTB.append(LIB_CALLUI);
					wTB.appendDescr("Path", new string[] {path});
					wTB.appendDescr("Action", new string[] {actionId});
					nodeExtendProperties.addDescrInTB(wTB);
					pTracer.trace(this, 9, wTB);
					pTracer.pushTraceBuffer(wTB);
				}
				if (isGlobalCallUi(actionId) || hasActiveRequest())
				{
					areply = executeCallUi(actionId, nodeExtendProperties.getProperties());
				}
			}
			com.lornetro.x3.comm.protocol.CSegmentReplyProperties remoteReply;
			// The reply segment carries the action id, which is CALLUI_UNKNOWN when no properties
			// were read.
			remoteReply = areply.getSegmentReplyProperties(pTracer, actionId);
			try
			{
				writeSegment(remoteReply, false);
				aSegmentNode.setAutoReplied();
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				setServerNotConnected();
				string mess = getLornetroResources().getMessage("cant.send.automatic.node.reply", new object[] {"ND_SLF"});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, e, mess);
			}
			return true;
		}
		
		// Always answers with the single byte 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 152, 130, 239, 69, 137, 254, 71, 227, 58, 98, 103, 191, 1, 175})]
		protected internal virtual bool listenNodeNDACTOBJ(CSegmentNode aSegmentNode)
		{
			CSegmentReplyBinByte reply = new CSegmentReplyBinByte(pTracer, true, (byte) 0);
			try
			{
				writeSegment(reply, false);
				aSegmentNode.setAutoReplied();
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				setServerNotConnected();
				string mess = getLornetroResources().getMessage("cant.send.automatic.node.reply", new object[] {"NDACTOBJ"});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, e, mess);
			}
			return true;
		}
		
		// Answers with the current interrupt byte. The byte is not reset here, so after
		// setUserWantInterruptX3() every later ND_INT gets 1 until the flag is set to false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 182, 130, 213, 137, 254, 71, 227, 58, 98, 103, 191, 1, 175})]
		protected internal virtual bool listenNodeND_INT(CSegmentNode aSegmentNode)
		{
			CSegmentReplyBinByte reply = new CSegmentReplyBinByte(pTracer, true, pUserWantInterruptX3);
			try
			{
				writeSegment(reply, false);
				aSegmentNode.setAutoReplied();
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				setServerNotConnected();
				string mess = getLornetroResources().getMessage("cant.send.automatic.node.reply", new object[] {"ND_INT"});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, e, mess);
			}
			return true;
		}
		
		// Closes the client from within the segment callback, with aFromSameThread true and no
		// close exception; returns true so the segment counts as handled. Tracing here depends on
		// the debug trace switch.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 205, 98, 110, 109, 109, 142, 116, 112, 237, 70, 137})]
		public virtual bool listenNodeND_CLT(CSegmentNode aSegmentNode)
		{
			if (pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_LISTEN_ND_CLT);
				wTB.append(aSegmentNode.getNodeIdInString());
				aSegmentNode.addDescrFullInTB(wTB, pTracer.getLevel());
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			closeClient(true, (CCommException) null);
			return true;
		}
		
		// Answers a system node with two reply segments and marks the node auto-replied only after
		// both were written; any write failure marks the session disconnected and throws
		// CANT_SEND.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 143, 162, 112, 109, 109, 142, 116, 112, 237, 69, 143, 137, 124, 143, 137, 167, 112, 110, 110, 111, 113, 255, 8, 73, 227, 58, 99, 103, 191, 2, 177})]
		protected internal virtual bool listenNodeNDSYSTEM(CSegmentNode aSegmentNode)
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_LISTEN_NDSYSTEM);
				wTB.append(aSegmentNode.getNodeIdInString());
				aSegmentNode.addDescrFullInTB(wTB, pTracer.getLevel());
				pTracer.trace(this, 9, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			try
			{
				// The reply is two segments in order: indicator byte 2, then the runtime port as a
				// short.
				CSegmentReplyBinByte indicator = new CSegmentReplyBinByte(pTracer, true, (byte) 2);
				writeSegment(indicator, false);
				// Cast to short: ports above 32767 are sent as negative values and have to be read
				// back as unsigned.
				short runtimePort = (short) getLornetroConfig().getRuntimeActivePort();
				CSegmentReplyBinShort port = new CSegmentReplyBinShort(pTracer, true, runtimePort);
				writeSegment(port, false);
				aSegmentNode.setAutoReplied();
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer wTB;
					wTB = pTracer.popTraceBuffer();
					wTB.appendMethodName(LIB_METHOD_LISTEN_NDSYSTEM);
					wTB.appendDescr("runtimePort", (int) runtimePort);
					pTracer.trace(this, 9, wTB);
					pTracer.pushTraceBuffer(wTB);
				}
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				setServerNotConnected();
				string mess = getLornetroResources().getMessage("cant.send.automatic.node.reply", new object[] {"NDSYSTEM"});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, e, mess);
			}
			return true;
		}
		
		// A null parameter list is traced as count -1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/sage/x3/comm/protocol/client/ILornetroRequest;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[] {156, 210, 130, 109, 109, 121, 105, 111, 111})]
		protected internal virtual void  traceNewActiverequest(evtarix.x3.comm.protocol.client.ILornetroRequest aRequest, java.util.ArrayList aParams)
		{
			com.lornetro.tracecli.CTraceBuffer wTB;
			wTB = pTracer.popTraceBuffer();
			wTB.appendMethodName(LIB_METHOD_NEWACTIVREQ);
			wTB.appendDescr(LIB_NBPARAMS, aParams == null?- 1:aParams.size());
			((com.lornetro.tracecli.ITraceDescriber) aRequest).addDescrInTB(wTB);
			pTracer.trace(this, 1, wTB);
			pTracer.pushTraceBuffer(wTB);
			return ;
		}
		
		// Traces action id, silent flag, whether a result string is present, and the argument
		// count. Example: a list of size 4 gives nbArgs=2; size 1 gives 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;Z)V")]
		[LineNumberTable(new byte[] {156, 202, 97, 67, 114, 109, 109, 109, 127, 2, 110, 123, 49, 135, 124, 38, 135, 111, 143})]
		private void  traceSendActionBefore(com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply, java.util.ArrayList aActionArgs, bool aSilentAction)
		{
			int silentAction = (aSilentAction?1:0);
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer wTB;
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_SENDACTION);
				wTB.append(LIB_BEFORE);
				wTB.appendDescr(LIB_ACTIONID, new string[] {CDefAction.actionToString(aLornetroReply.getActionId())});
				wTB.appendDescr(LIB_ACTIONSILENT, silentAction != 0);
				// A result string is present when element 1 is a String. The argument count leaves
				// out the action id and that slot: size-2, or 0 when size is at most 1.
				wTB.appendDescr(LIB_HASRESU, (aActionArgs.size() > 1 && aActionArgs.get(1) != null && aActionArgs.get(1) is string?1:0) != 0);
				wTB.appendDescr(LIB_NB_ARGS, aActionArgs.size() <= 1?0:aActionArgs.size() - 2, aActionArgs.size());
				pTracer.trace(this, 1, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
			return ;
		}
		
		// Creates a new request for each action. It is not stored in pConnectRequest, so
		// hasActiveRequest stays false during sendAction.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/sage/x3/comm/protocol/client/ILornetroRequest;")]
		[LineNumberTable(new byte[] {157, 106, 98, 138, 110, 169})]
		protected internal virtual evtarix.x3.comm.protocol.client.ILornetroRequest newActiveRequest(com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply, java.util.ArrayList aParams)
		{
			com.lornetro.x3.comm.client.lornetro.CLornetroRequest aRequest;
			aRequest = new com.lornetro.x3.comm.client.lornetro.CLornetroRequest(this, aLornetroReply, aParams);
			if (pTracer.isTraceCallsOn())
			{
				traceNewActiverequest(aRequest, aParams);
			}
			return aRequest;
		}
		
		// Only traces that no request is active; the reply comes back unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 82, 162, 111, 109, 109, 110, 111, 141})]
		protected internal virtual CLornetroReply removeActiveRequest(CLornetroReply aLornetroReply)
		{
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer wtb;
				wtb = pTracer.popTraceBuffer();
				wtb.appendMethodName(LIB_METHOD_REMOVEACTIVREQ);
				wtb.appendDescr(LIB_HAS_ACTIVREQ, false);
				pTracer.trace(this, 1, wtb);
				pTracer.pushTraceBuffer(wtb);
			}
			return aLornetroReply;
		}
		
		// Appends the full reply description to the call trace.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 206, 66, 109, 109, 109, 105, 111, 111})]
		private void  traceSendActionAfter(CLornetroReply aLornetroReply)
		{
			com.lornetro.tracecli.CTraceBuffer wTB;
			wTB = pTracer.popTraceBuffer();
			wTB.appendMethodName(LIB_METHOD_SENDACTION);
			wTB.append(LIB_REPLY);
			aLornetroReply.addDescrInTB(wTB);
			pTracer.trace(this, 1, wTB);
			pTracer.pushTraceBuffer(wTB);
			return ;
		}
		
		// Stamps the action time and marks an action as in flight before checking the arguments,
		// then sends unless the hang-up rule holds the action back.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(new byte[] {157, 52, 98, 115, 111, 233, 69, 107, 195, 132, 141, 245, 72, 180, 104, 110, 212, 140, 111})]
		protected internal virtual CLornetroReply sendAction(CLornetroReply aLornetroReply, java.util.ArrayList aActionArgs)
		{
			IKVM.Runtime.ByteCodeHelper.VolatileWrite(ref pTimeLastAction, java.lang.System.currentTimeMillis());
			pTimeLastActionOK = false;
			System.Threading.Thread.MemoryBarrier();
			// An empty list makes ArrayList.get throw here, after the in-flight flag was already
			// cleared.
			object firstArg = aActionArgs.get(0);
			if (!validFirstArg(firstArg, aLornetroReply))
			{
				// An invalid first argument returns here without setting pTimeLastActionOK back to
				// true. If aLornetroReply was null, the result is also null, because validFirstArg
				// only filled its own copy.
				return aLornetroReply;
			}
			if (aLornetroReply == null)
			{
				int actionId = ((java.lang.Integer) firstArg).intValue();
				// A missing reply is built from the action id in the first argument.
				aLornetroReply = new CLornetroReply(pTracer, actionId, 1);
			}
			// In hang-up state, action 1025 is not sent. The hang-up state is cleared instead, so
			// the next such action goes through.
			if (cantSendActionSrvSuivant(((java.lang.Integer) firstArg).intValue()))
			{
				pIsHangUpState = false;
				if (pTracer.isTraceBufferOn())
				{
					pTracer.trace(this, "Inactive session state - SRV_CHAMP_SUIVANT don't send to server");
				}
			}
			else
			{
				// Calls made through sendAction are never silent.
				aLornetroReply = runSendAction(aLornetroReply, aActionArgs, false);
			}
			pTimeLastActionOK = true;
			System.Threading.Thread.MemoryBarrier();
			return aLornetroReply;
		}
		
		// The first argument must be a java.lang.Integer holding the action id. Otherwise a NOT-OK
		// reply is set; when aLornetroReply is null a reply with action id -1 is created, but only
		// inside this method.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 190, 162, 107, 100, 146, 170, 100, 181, 136})]
		private bool validFirstArg(object wObj0, CLornetroReply aLornetroReply)
		{
			int isInt = ((wObj0 is java.lang.Integer)?1:0);
			if (isInt == 0)
			{
				string mess;
				mess = getLornetroResources().getMessage("action.descr.wrong.noid");
				com.lornetro.x3.comm.util.CCommException e;
				e = new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LORNETRO_ACTION_DESCR_WRONG, mess);
				if (aLornetroReply == null)
				{
					aLornetroReply = new CLornetroReply(pTracer, - 1, 1);
				}
				((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(e);
			}
			return isInt != 0;
		}
		
		// Public so callers can test before sending.
		[LineNumberTable(544)]
		public virtual bool cantSendActionSrvSuivant(int aRequestId)
		{
			 // Only action 1025 is held back, and only while in hang-up state.
			 return (pIsHangUpState && aRequestId == 1025?1:0) != 0;
		}
		
		// Sends one action and returns its reply. On a closed server nothing is sent; otherwise
		// counters are reset, the send is timed, a finished quit action closes the client, and
		// Java exceptions become a NOT-OK status.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;Z)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(new byte[] {157, 74, 65, 67, 110, 202, 105, 109, 188, 116, 134, 138, 136, 110, 110, 110, 111, 112, 174, 145, 104, 136, 136, 104, 206, 105, 241, 69, 113, 103, 255, 2, 69, 227, 61, 99, 116, 169, 170, 110, 168})]
		private CLornetroReply runSendAction(CLornetroReply aLornetroReply, java.util.ArrayList aActionArgs, bool aSilentAction)
		{
			int silentAction = (aSilentAction?1:0);
			if (pTracer.isTraceCallsOn())
			{
				traceSendActionBefore(aLornetroReply, aActionArgs, silentAction != 0);
			}
			// A closed server gives a NOT-OK reply that wraps the exception stored when the
			// session closed. Nothing is sent.
			if (!isServerConnected())
			{
				string actionDescr;
				// The action is described in server terms for the message.
				actionDescr = CDefAction.actionServerToString(aLornetroReply.getActionId());
				string mess;
				mess = getLornetroResources().getMessage("cant.send.server.closed", new object[] {actionDescr});
				((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, getCloseException(), mess));
			}
			else
			{
				try
				{
					evtarix.x3.comm.protocol.client.ILornetroRequest aRequest;
					aRequest = newActiveRequest(aLornetroReply, aActionArgs);
					aRequest.setSilentRequest(silentAction != 0);
					if (pTracer.isTraceCallsOn())
					{
						CTraceBuffer wTB;
						wTB = pTracer.popTraceBuffer();
						wTB.appendMethodName(LIB_METHOD_SENDACTION);
						wTB.append(((com.lornetro.util.IDescriber) aRequest).toStringDescr());
						pTracer.trace(this, 1, wTB);
						pTracer.pushTraceBuffer(wTB);
					}
					((evtarix.x3.comm.protocol.client.IConnClientNode) (object) getConnClientNode()).razCounters();
					com.lornetro.tracecli.CTraceTimer timer = new com.lornetro.tracecli.CTraceTimer();
					// The timer spans the send and the wait for the reply, and its duration is
					// stored in the reply.
					timer.start();
					aRequest.sendAction(true);
					timer.stop();
					aLornetroReply.setDuration(timer.getDuration());
					// The wait duration is recorded only if the session is still connected after
					// the send.
					if (isServerConnected())
					{
						((evtarix.x3.comm.protocol.client.IConnClientNode) (object) getConnClientNode()).setCountersWaitDuration();
					}
					// A quit action closes the client only after the server's end node has been
					// received. The reply then asks the caller to close the session.
					if (aRequest.isActionToQuit() && aLornetroReply.hasEndNodeReceived())
					{
						closeClientFromOtherThread();
						aLornetroReply.setAskCloseSession(true);
					}
				}
				catch (System.Exception caught)
				{
					// Java exceptions during the send become a NOT-OK reply. Non-Java exceptions
					// are thrown again.
					java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (e == null) throw;
					pTracer.trace(this, "sendAction", e);
					((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(e);
				}
				// Runs whether or not the send succeeded.
				aLornetroReply = removeActiveRequest(aLornetroReply);
			}
			if (pTracer.isTraceCallsOn())
			{
				traceSendActionAfter(aLornetroReply);
			}
			return aLornetroReply;
		}
		
		// Passing a null reply makes sendAction build one from the list's first element.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(2390)]
		public virtual CLornetroReply sendAction(java.util.ArrayList aActionArgs)
		{
			return sendAction((CLornetroReply) null, aActionArgs);
		}
		
		// Uses action id 1077 and inserts the header arguments into the caller's list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(2492)]
		public virtual CLornetroReply sendActionCallRemote(CLornetroReply aLornetroReply, java.util.ArrayList aAdxSpgmArgs)
		{
			return sendActionCallRemote(aLornetroReply, new java.lang.Integer(1077), aAdxSpgmArgs);
		}
		
		// The two inserts at index 0 put the action id first. Example: [a, b] becomes [1077,
		// nullIstDatas, a, b]. The send is silent.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/lang/Integer;Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		[LineNumberTable(new byte[] {157, 27, 130, 185, 137})]
		private CLornetroReply sendActionCallRemote(CLornetroReply aLornetroReply, java.lang.Integer aActionId, java.util.ArrayList aAdxSpgmArgs)
		{
			aAdxSpgmArgs.add(0, com.lornetro.x3.comm.protocol.CStructIstDatas.getIstDatasNull(pTracer, getRemoteProtocolNum()));
			aAdxSpgmArgs.add(0, aActionId);
			return runSendAction(aLornetroReply, aAdxSpgmArgs, true);
		}
		
		// Captures the protocol number once, so the trace and the arguments show the same value;
		// the arguments carry action id 1077.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"java.lang.Exception"})]
		[LineNumberTable(new byte[] {159, 28, 98, 136, 105, 202, 159, 1})]
		public virtual CLornetroSpgmArgs buildAckCallDatas(string aIst, org.w3c.dom.Element aSpgmElmt)
		{
			int remoteProtocolNum = getRemoteProtocolNum();
			if (isTraceCallsOn())
			{
				traceBuildAckCallDatas(aIst, aSpgmElmt, remoteProtocolNum);
			}
			return new CLornetroSpgmArgs(pTracer, getLornetroResources(), aIst, aSpgmElmt, remoteProtocolNum, 1077);
		}
		
		// The reply is built before the try block, so the catch can fill it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 14, 130, 248, 71, 138, 159, 11, 99, 105})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendActionCallRemote(string aIst, org.w3c.dom.Element aSpgmElmt)
		{
            // Any failure while building the arguments or sending is returned as a NOT-OK reply
            // and is not thrown.
            com.lornetro.x3.comm.client.lornetro.CLornetroReply aLornetroReply = new CLornetroReply(pTracer, 1077, 1);
			try
			{
				CLornetroSpgmArgs adxSpgmArgs = buildAckCallDatas(aIst, aSpgmElmt);
				return sendActionCallRemote(aLornetroReply, adxSpgmArgs.getActionId(), (java.util.ArrayList) adxSpgmArgs);
			}
			catch (System.Exception caught)
			{
				java.lang.Exception whyException = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (whyException == null) throw;
				((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(whyException);
				return aLornetroReply;
			}
		}
		
		// Package-level setter; the public overload below sets the flag to true.
		[LineNumberTable(new byte[] {156, 216, 65, 67, 110})]
		internal virtual void  setUserWantInterruptX3(bool aUserWant)
		{
			int temp_c = (aUserWant?1:0);
			// Stored as the byte 0 or 1 that the ND_INT reply sends.
			pUserWantInterruptX3 = ((byte) (temp_c == 0?0:1));
		}
		
		// Static form of the prefix that buildContext puts in front of the context parameters.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 65, 98, 98, 135, 110, 40})]
		public static string getContextPrefix(int aSessionWeight)
		{
			int internalSessionWeight = com.lornetro.x3.comm.client.lornetro.CSequenclanteTor.sessionWeigthToInternalSessionWeigth(aSessionWeight);
			return com.lornetro.x3.comm.client.lornetro.CSequenclanteTor.addContextPrefixInSB(new java.lang.StringBuilder(32), internalSessionWeight).toString();
		}
		
		// Builds acknowledgement data from the element with the current protocol number.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"java.lang.Exception"})]
		[SignatureAttribute("(Ljava/lang/String;Lorg/w3c/dom/Element;)Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		[LineNumberTable(new byte[] {159, 23, 162, 104, 153})]
		public virtual java.util.ArrayList buildActionAckResiDatas(string aAdxId, org.w3c.dom.Element aExeciElemnt)
		{
			CLornetroExecIstResult remoteResult;
			java.util.ArrayList dataForAck;
			// The acknowledgement data uses action id 1081.
			remoteResult = new com.lornetro.x3.comm.client.lornetro.CLornetroExecIstResult(pTracer, getLornetroResources(), aAdxId, aExeciElemnt, getRemoteProtocolNum(), 1081);
			dataForAck = remoteResult.getAckResiDatas();
			return dataForAck;
		}
		
		// Builds its own disconnect reply, so failures stay in that reply and are not thrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {158, 217, 66, 104})]
		public override void  closeHangUp()
		{
			// Hang-up is done as a normal disconnect.
			deconnect();
		}
		
		[LineNumberTable(1391)]
		public virtual string getADXMaskAppName()
		{
			return pADXMaskAppName;
		}
		
		// Casts the base connection; it needs a connection of node type.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1422)]
		public virtual com.lornetro.x3.comm.protocol.CConnectionNodeCounteurs getCounters()
		{
			return ((evtarix.x3.comm.protocol.client.IConnClientNode) (object) getConnClientNode()).getCounters();
		}
		
		// Volatile read, matching the writes in sendAction and setLastTimeAction.
		[LineNumberTable(1426)]
		public virtual long getLastTimeAction()
		{
			return IKVM.Runtime.ByteCodeHelper.VolatileRead(ref pTimeLastAction);
		}
		
		// -1 means off; any other value is the received value plus one.
		[LineNumberTable(1433)]
		public virtual int getMaxTimeBeforeAutomaticHangUp()
		{
			return pMaxTimeBeforeAutomaticHangUp;
		}
		
		[LineNumberTable(1437)]
		public virtual int getNbSessionPrimaryr()
		{
			return nbSessionPrimary;
		}
		
		[LineNumberTable(1441)]
		public virtual int getNbSessionPrimaryUsed()
		{
			return nbSessionPrimaryCurrentUsed;
		}
		
		[LineNumberTable(1473)]
		public virtual java.lang.ClassLoader getResourcesClassLoader()
		{
			return pResourcesClassLoader;
		}
		
		[LineNumberTable(1660)]
		public virtual bool hasADXMaskAppName()
		{
			return (pADXMaskAppName == null?0:1) != 0;
		}
		
		// Always false.
		[LineNumberTable(1667)]
		public virtual bool hasListnerRequest()
		{
			return false;
		}
		
		[LineNumberTable(1677)]
		public virtual bool hasResourcesClassLoader()
		{
			return (pResourcesClassLoader == null?0:1) != 0;
		}
		
		[LineNumberTable(1697)]
		public virtual bool isAskHangUpState()
		{
			return pIsHangUpState;
		}
		
		// Read from the config on every call.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1715)]
		public virtual bool isInteractiveSession()
		{
			return ((CLornetroConfig) (object) pCommConfig).isInteractiveSession();
		}
		
		[LineNumberTable(1719)]
		public virtual bool isNamedUser()
		{
			// A primary session count of 0 marks a named user. The initial value is 1.
			return (nbSessionPrimary == 0?1:0) != 0;
		}
		
		[LineNumberTable(1723)]
		public virtual bool ispTimeLastActionOK()
		{
			return pTimeLastActionOK;
		}
		
		// Returns whatever listenCCommException decides for CCommException, false for anything
		// else.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 209, 66, 99, 105, 142})]
		public override bool listenException(System.Exception e)
		{
			int done = 0;
			if (e is com.lornetro.x3.comm.util.CCommException)
			{
				// Only CCommException is handled; anything else returns false, so the exception is
				// left for other listeners.
				done = ((listenCCommException((CCommException) e))?1:0);
			}
			return done != 0;
		}
		
		// Handles a segment from the connection. On the Automate path the current request gets it
		// first; otherwise node segments are dispatched by their raw node id to the handlers
		// above, and anything else is reported as not handled.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 129, 162, 118, 143, 195, 136, 106, 146, 228, 69, 163, 232, 76, 159, 62, 171, 171, 171, 163, 171, 171, 171})]
		public override bool listenSegment(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			// The request gets the segment only for the AUTOMATE client type; if it takes the
			// segment, none of the steps below run.
			if (getCurrentRequest() != null && (object) getTypeClient() == (object) evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.AUTOMATE && getCurrentRequest().listenSegment(aSegment))
			{
				return true;
			}
			int isStandardSegment;
			isStandardSegment = (aSegment.isSegmentNode()?1:0);
			// While the PID is still -1, the first segment seen has its bytes read as the server
			// PID. That happens even when the segment is not a node segment.
			if (getServerPID() == - 1)
			{
				// The PID is read from the first bytes of the segment stream.
				setServerPID(com.lornetro.util.CBytesFacilities.bytesToInt(aSegment.getStream()));
			}
			if (isStandardSegment == 0)
			{
				return false;
			}
			int nodeId;
			CSegmentNode segmentNode;
			segmentNode = (CSegmentNode) aSegment;
			nodeId = segmentNode.getNodeId();
			// Node ids are matched as raw integers.
			switch (nodeId)
			{
				
				case 1182464: 
				{
					return listenNodeND_GFD(segmentNode);
				}
				
				case 1182720: 
				{
					return listenNodeND_SLF(segmentNode);
				}
				
				case 1115392: 
				{
					return listenNodeND_INT(segmentNode);
				}
				
				case 1116672: 
				{
					return listenNodeNDSYSTEM(segmentNode);
				}
				
				// This node is consumed with no reply.
				case 1180160: 
				{
					return true;
				}
				
				case 932864: 
				{
					return listenNodeNDACTOBJ(segmentNode);
				}
				
				case 922880: 
				{
					return listenNodeND_CLT(segmentNode);
				}
				
				default: 
				{
					break;
				}
				
			}
			// Unknown node ids return false: this listener did not handle them.
			return false;
		}
		
		
		// Needs all three: no action in flight, a positive limit, and whole idle seconds above the
		// limit.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 110, 98, 148, 31, 7})]
		public virtual bool mustHangUp()
		{
			 // Idle time is counted in whole seconds and the limit has to be strictly exceeded.
			 // Example: a limit of 60 s with the last action 61.5 s ago gives 61 > 60, so the
			 // session hangs up. At 60.9 s it gives 60 and does not. The result is false while an
			 // action is in flight or when the limit is off.
			 return (pTimeLastActionOK && pMaxTimeBeforeHangUp > 0 && (java.lang.System.currentTimeMillis() - IKVM.Runtime.ByteCodeHelper.VolatileRead(ref pTimeLastAction)) / 1000L > pMaxTimeBeforeHangUp?1:0) != 0;
		}
		
		// Returns null when there is no connection.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 102, 98, 105, 143})]
		internal virtual com.lornetro.x3.comm.protocol.ISegmentListner popSegmentListner()
		{
			if (hasConnClient())
			{
				return getConnClient().popSegmentListner();
			}
			return null;
		}
		
		
		// The listener is not memorized, unlike setSegmentListner, so it is lost when a new
		// connection is made.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[LineNumberTable(new byte[] {157, 93, 98, 105, 143})]
		internal virtual void  pushSegmentListner(com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
		{
			if (hasConnClient())
			{
				getConnClient().pushSegmentListner(aSegmentListner);
			}
			return ;
		}
		
		// Drops resources, connect request, context, Automate and connection. After this, methods
		// that look up messages or read the context would dereference null, so the client is not
		// fit for reuse. Exceptions here are only traced.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 90, 130, 112, 109, 109, 112, 173, 104, 104, 136, 105, 108, 136, 250, 72, 3, 98, 147})]
		protected internal virtual void  releaseRefs()
		{
			com.lornetro.tracecli.CTraceBuffer wtb;
			if (pTracer.traceLevelFilter(9))
			{
				wtb = pTracer.popTraceBuffer();
				wtb.appendMethodName("release");
				pTracer.trace(this, 9, wtb);
				pTracer.pushTraceBuffer(wtb);
			}
			try
			{
				pLornetroResources = null;
				pConnectRequest = null;
				pLornetroContext = null;
				if (automate != null)
				{
					automate.releaseRefs();
					automate = null;
				}
				setConnClient(null);
			}
			catch (System.Exception caught)
			{
				System.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, "release", e);
				return ;
			}
		}
		
		// Does nothing when there is no connection.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {157, 78, 98, 105, 143})]
		public virtual void  removeSegmentListner(com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
		{
			if (hasConnClient())
			{
				getConnClient().removeSegmentListner(aSegmentListner);
			}
			return ;
		}
		
		// Builds the list [actionId, result string] and sends it as a non-silent action.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[LineNumberTable(new byte[] {157, 39, 66, 103, 110, 137})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendAction(int aActionId, string aCurrentResu)
		{
			java.util.ArrayList actionArgs;
			actionArgs = new java.util.ArrayList();
			actionArgs.add(new java.lang.Integer(aActionId));
			actionArgs.add(aCurrentResu);
			return sendAction(actionArgs);
		}
		
		// Errors go into the given reply and are returned, never thrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[LineNumberTable(new byte[] {157, 21, 66, 127, 12, 98, 104})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendActionCallRemote(CLornetroReply aLornetroReply, string aIst, org.w3c.dom.Element aSpgmElmt)
		{
			try
			{
				CLornetroSpgmArgs adxSpgmArgs = buildAckCallDatas(aIst, aSpgmElmt);
				return sendActionCallRemote(aLornetroReply, adxSpgmArgs.getActionId(), (java.util.ArrayList) adxSpgmArgs);
			}
			catch (System.Exception caught)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null) throw;
				((com.lornetro.x3.comm.util.CCommReply) aLornetroReply).setStatusNOTOK(e);
				return aLornetroReply;
			}
		}
		
		// Builds the EXECFUNC argument list and sends it through sendAction, so the hang-up rule
		// and the idle timing apply.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {157, 7, 130, 111, 109, 109, 110, 119, 111, 205, 248, 71, 103, 178, 217, 115, 143, 137})]
		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply sendActionEXECFUNC(int aFunctionId, string aFunctionParam)
		{
			com.lornetro.tracecli.CTraceBuffer wTB;
			if (pTracer.traceLevelFilter(1))
			{
				wTB = pTracer.popTraceBuffer();
				wTB.appendMethodName(LIB_METHOD_SEND_ACTION_EXECTUNC);
				wTB.appendDescr(LIB_FUNCTION_ID, aFunctionId);
				wTB.appendDescr(LIB_FUNCTION_PARAM, new string[] {aFunctionParam});
				pTracer.trace(this, 1, wTB);
				pTracer.pushTraceBuffer(wTB);
			}
            CLornetroReply lornetroReply = new CLornetroReply(pTracer, 1076, 1);
			java.util.ArrayList actionCallParams;
			actionCallParams = new java.util.ArrayList();
			actionCallParams.add(new java.lang.Integer(1076));
			// EXECFUNC argument order: action 1076, null Ist data, a level-zero Ist, the function
			// id as a short, then the parameter string. Function ids outside the short range wrap.
			actionCallParams.add(com.lornetro.x3.comm.protocol.CStructIstDatas.getIstDatasNull(pTracer, getRemoteProtocolNum()));
			actionCallParams.add(com.lornetro.x3.comm.protocol.CStructIst.getLevelZeroStructIst(pTracer));
			actionCallParams.add(new java.lang.Short((short) aFunctionId));
			actionCallParams.add(aFunctionParam);
			return sendAction(lornetroReply, actionCallParams);
		}
		
		// Sets the context without connecting; the segment builders and changeUserContext read it.
		[LineNumberTable(new byte[] {156, 254, 66, 104})]
		protected internal virtual void  setLornetroContext(CLornetroContext lornetroContext)
		{
			pLornetroContext = lornetroContext;
		}
		
		// Restarts the idle clock without marking an action as in flight.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 249, 130, 115})]
		public virtual void  setLastTimeAction()
		{
			IKVM.Runtime.ByteCodeHelper.VolatileWrite(ref pTimeLastAction, java.lang.System.currentTimeMillis());
		}
		
		// Only stored here.
		[LineNumberTable(new byte[] {156, 243, 66, 136})]
		public virtual void  setNbSessionPrimaryCurrentUsed(int nbSessionPrimary)
		{
			nbSessionPrimaryCurrentUsed = nbSessionPrimary;
		}
		
		// Replaces the overflow text that the InfoOverflow setting sends back.
		[LineNumberTable(new byte[] {156, 230, 98, 104})]
		public virtual void  setOverFlowInfo(string infoOverflow)
		{
			this.infoOverflow = infoOverflow;
		}
		
		// The barrier after the write matches the other writes of this flag.
		[LineNumberTable(new byte[] {156, 229, 97, 67, 111})]
		public virtual void  setpTimeLastActionOK(bool pTimeLastActionOK)
		{
			int temp_c = ((pTimeLastActionOK)?1:0);
			this.pTimeLastActionOK = temp_c != 0;System.Threading.Thread.MemoryBarrier();
		}
		
		// Only stored and returned here.
		[LineNumberTable(new byte[] {156, 227, 130, 104})]
		public virtual void  setResourcesClassLoader(java.lang.ClassLoader aResourcesClassLoader)
		{
			pResourcesClassLoader = aResourcesClassLoader;
		}
		
		// If the listener is already pushed on the current connection, the next connect pushes it
		// on the new connection too.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[LineNumberTable(new byte[] {156, 225, 162, 104, 105, 143})]
		public virtual void  setSegmentListner(com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
		{
			// Kept so the listener is pushed again on every later connect, and also pushed now if
			// a connection exists.
			pMemorizedSegmentListner = aSegmentListner;
			if (hasConnClient())
			{
				getConnClient().pushSegmentListner(aSegmentListner);
			}
			return ;
		}
		
		// Marks the server connected without a check.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 222, 98, 106})]
		internal virtual void  setServerConnected()
		{
			setServerConnected(true);
			return ;
		}
		
		// Every later ND_INT then answers 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {156, 218, 98, 106})]
		public virtual void  setUserWantInterruptX3()
		{
			setUserWantInterruptX3(true);
			return ;
		}
		
		// The name comes from the runtime class, so a subclass reports its own name.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2904)]
		public virtual string whichListnerAmI()
		{
			return com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass((object) this));
		}
	}
}
