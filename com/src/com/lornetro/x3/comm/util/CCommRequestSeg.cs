/*
 * An abstract request that sends one action segment to a server and, for the qg client type,
 * blocks the calling thread until a reply ends the wait, a timeout expires or an exception is
 * reported. The constructor turns a parameter list into an action id, an action segment built by a
 * factory, its instance data and its extra args; subclasses supply listenSegment,
 * listenSendingArgs and buildRequestException. sendAction and waitEndResponse both go through
 * execRequest, which registers this object as a segment and exception listener, sends through
 * execSending, then waits in waitReply and execWaiting using the Java monitor of this object.
 * Callbacks such as listenException end the wait through breakWaiting, which calls notify; the
 * complete flag, the synchronous-message flags and the memorized exception are read and written
 * under the same monitor. Timestamps taken along the way feed the duration traces.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using evtarix.x3.comm.protocol.client;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.w3c.dom;
using Exception=System.Exception;
using String=System.String;
using StringBuilder=java.lang.StringBuilder;

namespace com.lornetro.x3.comm.util
{
	[Implements(new String[] { "com.lornetro.x3.comm.protocol.ISegmentListner", "com.lornetro.x3.comm.protocol.IExceptionListner", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	abstract public class CCommRequestSeg : java.lang.Object, ISegmentListner, IExceptionListner, IDescriber, ITraceDescriber
	{
		
		// Selectors for toStringDescr(int, int): DESCR_MESS_R, DESCR_MESS_S and DESCR_ALL_MESS are
		// values of aWhat, while DESCR_MINI and DESCR_FULL are values of aKind, so the equal
		// numbers never clash.
		public const int DESCR_ALL_MESS = 3;
		
		public const int DESCR_FULL = 2;
		
		public const int DESCR_MESS_R = 1;
		
		public const int DESCR_MESS_S = 2;
		
		public const int DESCR_MINI = 1;
		
		// Labels written into trace buffers and description strings; they only name values and do
		// not affect control flow.
		internal const String DURATION_LIB = " Durations:";
		
		internal const String LIB_ACTION = "Action";
		
		internal const String LIB_ACTION_ID = "ActionId";
		
		internal const String LIB_AFTER = " AFTER";
		
		internal const String LIB_AFTER_NORMAL = " Normal End Waiting";
		
		internal const String LIB_BEFORE = " BEFORE";
		
		internal const String LIB_COMPLETE = "ReplyComplete";
		
		internal const String LIB_DURATION = "Duration";
		
		internal const String LIB_DURATIONS = "durations";
		
		internal const String LIB_HAS_MEMORISED_EXCEPION = "has memorized exception";
		
		internal const String LIB_HAS_MESS_SYNCDEBUG = "hasMessSyncDebug";
		
		internal const String LIB_HAS_MESS_SYNCHRONE = "hasMessSynchrone";
		
		internal const String LIB_INIT = "init";
		
		internal const String LIB_INTERRUPTED = "Interrupted";
		
		public const String LIB_METHOD_BIDA = "buildIstDatasOfAction";
		
		internal const String LIB_METHOD_BREAKWAITING = "breakWaiting";
		
		internal const String LIB_METHOD_EXEC_WAIT = "execWaiting";
		
		internal const String LIB_METHOD_EXECREQUEST = "execRequest";
		
		internal const String LIB_METHOD_EXECSENDING = "execSending";
		
		protected internal const String LIB_METHOD_LISTEN_EXCEPTION = "listenException";
		
		internal const String LIB_METHOD_SETFLAGMESS = "setFlagsMessSync";
		
		internal const String LIB_METHOD_WAITREPLY = "waitReply";
		
		internal const String LIB_NEW_TIMEOUT = "New_TimeOut";
		
		internal const String LIB_NULL = "null";
		
		internal const String LIB_PARAM = "Param";
		
		internal const String LIB_REQUEST = "request";
		
		internal const String LIB_RESTART = " RESTART WAITING";
		
		internal const String LIB_SAME_TIMEOUT = "Same_TimeOut";
		
		internal const String LIB_SEGACTION = "segmentAction";
		
		internal const String LIB_SEND = "total";
		
		internal const String LIB_TIMEOUT = "TimeOut";
		
		internal const String LIB_TOTAL = "total";
		
		internal const String LIB_WAIT = "total";
		
		internal const String LIB_WAITFS = "waitFirstSeg";
		
		internal const String LIB_WITHADDLISTNER = "WithAddListner";
		
		// Default reply timeout in milliseconds (180000 ms, three minutes), the unit taken by
		// Object.wait; used when the config gives -1.
		private const int TIME_MAX = 180000;
		
		// Short timeout in milliseconds applied by setTimeWaitMini.
		private const int TIME_MINI = 3000;
		
		// Argument values for execRequest's two flags, named so that calls such as
		// execRequest(WITHOUT_SENDING, WITH_REPLY) read clearly.
		public const bool WITH_REPLY = true;
		// Paramètres à passer dans execRequest
		
		internal const bool WITH_SENDING = true;
		
		internal const bool WITHOUT_SENDING = false;
		
		// Stays -1 when the constructor is given an empty, non-null parameter list, since neither
		// assignment branch runs then.
		private int pActionId;
		
		protected internal ICommClient pCommClient;
		
		// Read and written only through synchronized accessors, so the waiting thread and the
		// thread calling breakWaiting see the same value.
		private bool pComplete;
		
		protected internal evtarix.x3.comm.protocol.client.IConnClient pConnClient;
		
		// Set when a synchronous message arrives during a wait; cleared before each wait so that,
		// after a timeout, waitReply restarts only if such a message came during that latest wait.
		private bool pHasMessSynchrone;
		
		// Once set it stays true until razFlagsMessagesSynchrones clears it; when true,
		// adjustTimeOut lengthens the wait.
		private bool pHasMessSynchroneDebugger;
		
		private long pInitialTimeWaitMax;
		
		// Holds an exception reported while no reply object exists; waitReply turns it into a
		// thrown request exception.
		private Exception pMemorizedException;
		
		[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;")]
		protected internal ArrayList pReceivedSegments;
		
		protected internal CCommReply pReply;
		
		// Null when the action is local, because the constructor then builds no segment.
		protected internal CSegment pSegmentToSend;
		// Times for build Durations to the trace file
		
		private long pTimeAfterWait;
		
		// Millisecond timestamps set by execRequest; all start at 0, so a phase that never ran
		// leaves its timestamp at 0 in dunmpDurationInTB.
		private long pTimeBeforeSend;
		
		private long pTimeBeforeWait;
		
		private long pTimeCreate;
		
		// Timeout passed to each Object.wait in execWaiting; changed by initTimeOut, adjustTimeOut
		// and setTimeWaitMini.
		private long pTimeWaitMax;
		
		protected internal ITracer pTracer;
		
		protected internal bool pTraceThisRequestOn;
		
		private readonly long pWaitFirstSegDuration;

		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public abstract bool listenSegment(CSegment aSegment);
		
		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[Signature("(ILcom/lornetro/x3/comm/util/ICommClient;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		abstract protected internal void listenSendingArgs(int anActionId, ICommClient aCommClient, ArrayList anArgs);
		
		// Thrown by waitReply when a memorized exception exists after a wait.
		abstract protected internal CCommException buildRequestException();
		
		[LineNumberTable(
			new byte[] { 158, 160, 66, 104, 203, 107, 237, 69, 
			111})]
		private void initTimeOut(CCommConfig aCommConfig)
		{
			// A value of -1 means the reply timeout is not configured, and the three-minute
			// default is used instead.
			pInitialTimeWaitMax = aCommConfig.getLongParam("x3server.timeout.reply");
			if (pInitialTimeWaitMax == - 1)
				pInitialTimeWaitMax = TIME_MAX;
			setTimeWait(pInitialTimeWaitMax);
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[Signature("(Lcom/lornetro/x3/comm/util/ICommClient;Lcom/lornetro/x3/comm/util/CCommReply;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[]
			{
				159, 73, 162, 138, 168, 112, 109, 104, 109, 121, 
				112, 237, 69, 100, 210, 109, 152, 137, 242, 69, 
				112, 109, 104, 115, 112, 237, 69, 241, 71, 147, 
				44, 167, 136, 243, 69, 175, 112, 110, 105, 110, 
				104, 45, 135, 113, 238, 69, 234, 72, 101, 43, 
				230, 71, 233, 69, 210, 200, 146, 104, 250, 82, 
				227, 58, 131, 180, 137
			})]
		public CCommRequestSeg(ICommClient aCommClient, CCommReply aReply, ArrayList aParams)
			: this(aCommClient)
		{
			
			// Set before the parameter handling, which reads and updates the reply's order id.
			this.pReply = aReply;
			CTraceBuffer lDescrs;
			if (this.pTracer.traceLevelFilter(9))
			{
				
				lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendConstructorName();
				lDescrs.append(" Start of constructor");
				lDescrs.appendDescr("NbParams", aParams == null ? - 1 : aParams.size());

				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			// A priori, the action is the one of this reply
			if (aParams == null)
				this.pActionId = this.pReply.getOrderId();
			
			try
			{
				
				// If some arguments messages passed
				if (aParams != null && aParams.size() > 0)
				{
					// Extract and build the action-id & datas and add his corresponding segment
					this.pActionId = ((java.lang.Integer) aParams.get(0)).intValue();
					aParams.remove(0);
					
					// The reply receive the action in order to check its content
					this.pReply.setOrderId(this.pActionId);
				}
				
				// trace the Id of new action
				if (this.pTracer.traceLevelFilter(9))
				{
					lDescrs = this.pTracer.popTraceBuffer();
					lDescrs.appendConstructorName();
					lDescrs.appendDescr(LIB_ACTION_ID, this.pActionId);
					
					this.pTracer.trace(this, 9, lDescrs);
					this.pTracer.pushTraceBuffer(lDescrs);
				}
				// Build the action segments by the factory
				if (!CDefAction.isActionLocal(this.pActionId))
				{
					
					CSegmentAction lSegAction = CSegmentActionFactory.buildSegmentAction(this.pTracer, this.pTraceThisRequestOn, this.pCommClient.getRemoteProtocolNum(), this.pActionId);
					this.pSegmentToSend = lSegAction;
					
					// Si on a besoin des arguments de l'action (pour la contruction du CStructIstDatas)
					if (aParams != null && aParams.size() > 0)
					{						
						listenSendingArgs(this.pActionId, aCommClient, aParams);
						
						if (this.pTracer.traceLevelFilter(9))
						{

							CTraceBuffer lDescrsAfter = this.pTracer.popTraceBuffer();
							lDescrsAfter.appendConstructorName();
							lDescrsAfter.append(" After listenActionArgs");
							lDescrsAfter.appendDescr("NbParams", aParams == null ? - 1 : aParams.size());

							this.pTracer.trace(this, 9, lDescrsAfter);
							this.pTracer.pushTraceBuffer(lDescrsAfter);
						}
						
						if (aParams.size() > 0)
						{
							// A String goes to the typed-string overload; any other object goes to
							// the overload that accepts a DOM element or ready instance data.
							lSegAction.setIstDatas(aParams.get(0) is String ? buildIstDatasOfAction((String) aParams.get(0)) : buildIstDatasOfAction(aParams.get(0)));
							aParams.remove(0);
							
							// Le segment action a-t-il besoin des ARGS en sus des ISTDATAS ?
							if (aParams.size() > 0 && lSegAction.hasArgs())
							{
								lSegAction.setArgsValues(aParams);
								
								// Est-ce un segment action qui a besoin des EXTENDS ?
								if (aParams.size() > 0 && lSegAction is CSegmentActionExtended)
									((CSegmentActionExtended) lSegAction).setExtendsValues(aParams);
							}
						}
					}
				}
			}
			catch (CCommException ce)
			{
				
				// The failure is traced against this request and then rethrown unchanged to the
				// caller.
				this.pTracer.trace(this, "<init>", ce);
				throw;
			}
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 89, 162, 233, 159, 162, 232, 72, 232, 73, 
				200, 200, 205, 200, 236, 69, 200, 200, 233, 69, 
				233, 69, 201, 233, 69, 237, 76, 233, 82, 108, 
				136, 114, 146, 237, 69, 111
			})]
		protected internal CCommRequestSeg(ICommClient aCommClient)
		{
			this.pActionId = - 1;
			this.pComplete = false;
			this.pHasMessSynchrone = false;
			this.pHasMessSynchroneDebugger = false;
			this.pInitialTimeWaitMax = TIME_MAX;
			this.pMemorizedException = null;
			this.pReceivedSegments = new ArrayList();
			this.pReply = null;
			this.pSegmentToSend = null;
			this.pTimeAfterWait = 0;
			this.pTimeBeforeSend = 0;
			this.pTimeBeforeWait = 0;
			this.pTimeCreate = 0;
			this.pTimeWaitMax = TIME_MAX;
			this.pWaitFirstSegDuration = 0;
			this.pTimeCreate = java.lang.System.currentTimeMillis();
			
			this.pCommClient = aCommClient;
			this.pTracer = this.pCommClient.getTracer();
			this.pTraceThisRequestOn = this.pCommClient.mustTraceThisCommCli();
			this.pConnClient = aCommClient.getConnClient();
			
			initTimeOut(aCommClient.getCommConfig());
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 13, 162, 104, 169, 115, 38, 137, 105, 136, 
				143, 12, 167
			})]
		protected internal virtual CStructIstDatas buildIstDatasOfAction(object aParam)
		{
			
			// For those who want to know inputs
			traceBuildIstDatas(aParam);
			
			if (CStructIstDatas.isIstDatasElmt(aParam))
				return CStructIstDatas.buildEditedIstDatas(this.pTracer, (Element) aParam, this.pCommClient.getRemoteProtocolNum());
			else if (CStructIstDatas.isIstDatas(aParam))
				return (CStructIstDatas) aParam;
			else
			{
				String lExceptionMess = String.Format("Param of class [{0}] is not accepted to build IstDatas.", java.lang.Object.instancehelper_getClass(aParam).getName());
				throw new CCommException(CCommException.CANT_SEND, lExceptionMess);
			}
		}
		
		[LineNumberTable(new byte[]
			{
				159, 30, 98, 114, 119
			})]
		public virtual StringBuilder addDescrMiniInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_COMPLETE, isComplete());
			CStringFacilities.addInStringDescr(aSB, "OK", this.pReply.isOk());
			return aSB;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(972)]
		private bool isComplete()
		{
			return this.pComplete;
		}
		
		[LineNumberTable(new byte[]
			{
				158, 121, 162, 104
			})]
		private void setTimeWait(long aTimeWait)
		{
			this.pTimeWaitMax = aTimeWait;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
			{
				158, 130, 98, 104
			})]
		private void setComplete(bool aFlag)
		{
			this.pComplete = true;
		}

		[LineNumberTable(new byte[]
			{
				159, 34, 162, 115, 120, 105, 149, 155
			})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LIB_COMPLETE, isComplete());
			aTB.appendDescr("OK", this.pReply.isOk());
			if (this.pSegmentToSend != null)
				aTB.appendDescr(LIB_SEGACTION, (ITraceDescriber) this.pSegmentToSend);
			else
				aTB.appendDescr(LIB_SEGACTION, LIB_NULL);
			
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
			{
				158, 139, 66, 104, 104
			})]
		private void razFlagsMessagesSynchrones()
		{
			this.pHasMessSynchrone = false;
			this.pHasMessSynchroneDebugger = false;
		}
		
		[LineNumberTable(new byte[]
			{
				158, 101, 66, 115, 109, 109, 100, 126, 105, 126, 
				105, 149, 147, 112, 143
			})]
		protected internal virtual void traceBuildIstDatas(object aParam)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_BIDA);
				
				if (aParam == null)
					lDescrs.appendDescr(LIB_PARAM, new String[] { null });
				else if (aParam is String)
					lDescrs.appendDescr(LIB_PARAM, (String) aParam);
				else if (aParam is ITraceDescriber)
					lDescrs.appendDescr(LIB_PARAM, (ITraceDescriber) aParam);
				else
					lDescrs.appendDescr(LIB_PARAM, java.lang.Object.instancehelper_getClass(aParam));
				
				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
		}

		[LineNumberTable(838)]
		public virtual String getActionIdInString()
		{
			return CDefAction.actionToString(getActionId());
		}

		[LineNumberTable(new byte[]
			{
				158, 137, 66, 106
			})]
		protected internal virtual void razMemorizedException()
		{
			setMemorizedException(null);
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 228, 65, 67, 113, 109, 109, 105, 114, 38, 
				169, 142, 112, 237, 69, 167, 115, 180, 135, 104, 
				131, 109, 149
			})]
		private void execSending(bool waitReply)
		{
			
			
			if (this.pTracer.isTraceDebugOn())
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_EXECSENDING);
				if (hasSegmentActionToSend())
					lDescrs.appendDescr(LIB_ACTION_ID, ((CSegmentAction) this.pSegmentToSend).isSegmentAction());
				else
					this.pSegmentToSend.addDescrInTB(lDescrs);
				
				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			CActionSenderPool.getActionSenderPool();
			if (this.pCommClient.getTypeClient() == ILornetroClient.ETypeClient.qg)
			{
				
				CActionToSend lActionToSend = new CActionToSend(this.pCommClient, this, this.pSegmentToSend);
				CActionSender lActionSender = CActionSenderPool.getSender();
				lActionSender.sendAction(lActionToSend);
			}
			else
			{
				
				// memorize the action to allow relation with server's reply
				this.pCommClient.setCurrentRequest(this);
				
				this.pCommClient.writeSegment(this.pSegmentToSend, waitReply);
			}
		}
		
		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 93, 162, 174, 115, 109, 109, 109, 110, 100, 
				141, 112, 205, 135, 135, 199, 169, 110, 172, 237, 
				69, 108, 243, 70, 245, 118, 230, 11, 194, 106, 
				104, 233, 71, 232, 71, 204, 195, 167, 115, 110, 
				110, 110, 105, 38, 135, 105, 38, 135, 99, 112, 
				12, 167, 113, 110, 227, 71, 136, 230, 69, 115, 
				110, 110, 120, 116, 121, 113, 206
			})]
		private void waitReply()
		{
			
			// Checked before waiting because the reply may already have arrived and called notify
			// before this thread began waiting; without the check that notify would be missed and
			// the full timeout spent.
			bool lWaiting = !isComplete();
			
			if (this.pTracer.traceLevelFilter(9))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_WAITREPLY);
				lDescrs.append(LIB_BEFORE);
				lDescrs.appendDescr("Begin Waiting", lWaiting);
				if (!lWaiting)
					lDescrs.append(" Segment reply already read !");
				
				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			while (lWaiting)
			{
				try
				{
					
					razFlagsMessagesSynchrones();
					
					execWaiting();
					
					// In case of anomaly -> display msg
					if (hasMemorizedException())
					{
						
						// l'exception peut venir d'avant la connexion.
						if (!getConn().isConnectionRunning())
						{
							
							// Le serveur est donc tombé.
							getExtremite().setServerNotConnected();
						}
						
						// The built exception is itself a CCommException, so the catch below
						// receives it and rethrows it unless its reason is TIMEOUT.
						throw buildRequestException();
					}
					
					if (!lWaiting && this.pReply == null)
						throw new CCommException(CCommException.NO_REPLY, "no segment received from server.");
					
					// When end of waiting mode detected.
					lWaiting = false;
				}
				catch (CCommException ce)
				{
					
					// If exception come from timeout
					if (ce.getWhy() == CCommException.TIMEOUT)
					{
						
						// If I receive all message before end of waiting (between catch and loop)
						if (isComplete())
						{
							lWaiting = false;
						}
						else
						{
							
							// If * message, restart to listen until end of waiting
							if (hasMessSynchrone())
							{
								// If yes, restart an new wait
								lWaiting = true;
								
								// Only lengthens the timeout when the debugger flag is set;
								// otherwise the next wait uses the same maximum.
								adjustTimeOut();
								if (this.pTracer.traceLevelFilter(9))
								{
									
									CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
									lDescrs.appendMethodName(LIB_METHOD_WAITREPLY);
									lDescrs.append(LIB_RESTART);
									lDescrs.appendDescr(LIB_HAS_MESS_SYNCHRONE, hasMessSynchrone());
									lDescrs.appendDescr(LIB_HAS_MESS_SYNCDEBUG, hasMessSynchroneDebugger());
									lDescrs.appendDescr(!hasMessSynchroneDebugger() ? LIB_SAME_TIMEOUT : LIB_NEW_TIMEOUT, this.pTimeWaitMax);
									
									this.pTracer.trace(this, 9, lDescrs);
									this.pTracer.pushTraceBuffer(lDescrs);
								}
							}
							else
							{
								// If no, retread exception
								throw;
							}
						}
					}
					else
					{
						// Propagate exception higher if != timeout
						throw;
					}
				}
			}
			
			if (this.pTracer.traceLevelFilter(9))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_WAITREPLY);
				lDescrs.append(LIB_AFTER).append(LIB_AFTER_NORMAL);
				lDescrs.appendDescr(LIB_COMPLETE, isComplete());
				lDescrs.appendDescr("OK", this.pReply.isOk());
				
				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 253, 66, 103, 109, 117, 122, 122, 122, 111
			})]
		public virtual CTraceBuffer dunmpDurationInTB(CTraceBuffer aTB)
		{
			long lNow = java.lang.System.currentTimeMillis();
			
			aTB.append(DURATION_LIB);
			aTB.appendDescr(LIB_TOTAL, lNow - this.pTimeCreate);
			aTB.appendDescr(LIB_INIT, this.pTimeBeforeSend - this.pTimeCreate);
			aTB.appendDescr(LIB_SEND, this.pTimeBeforeWait - this.pTimeBeforeSend);
			aTB.appendDescr(LIB_WAIT, this.pTimeAfterWait - this.pTimeBeforeWait);
			aTB.appendDescr(LIB_WAITFS, 0L);
			
			return aTB;
		}

		[LineNumberTable(945)]
		protected internal virtual bool hasSegmentActionToSend()
		{
			return this.pSegmentToSend != null && this.pSegmentToSend.isSegmentAction();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(934)]
		private bool hasMessSynchrone()
		{
			return this.pHasMessSynchrone;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(930)]
		protected internal virtual bool hasMemorizedException()
		{
			return this.pMemorizedException != null;
		}

		[LineNumberTable(new byte[]
			{
				159, 39, 130, 105, 105, 180, 145
			})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			addDescrMiniInSB(aSB);
			if (this.pSegmentToSend != null)
				CStringFacilities.addInStringDescr(aSB, LIB_SEGACTION, (IDescriber) this.pSegmentToSend);
			else
				CStringFacilities.addInStringDescr(aSB, LIB_SEGACTION, LIB_NULL);
			
			return aSB;
		}

		[LineNumberTable(831)]
		public virtual int getActionId()
		{
			return this.pActionId;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
			{
				158, 123, 130, 104
			})]
		protected internal virtual void setMemorizedException(Exception e)
		{
			this.pMemorizedException = e;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
			{
				159, 20, 161, 67, 168, 111, 109, 109, 105, 111, 
				205, 135, 105
			})]
		protected internal virtual void breakWaiting(bool aCompleteReply)
		{
			
			setComplete(aCompleteReply);
			if (this.pTracer.traceLevelFilter(5))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_BREAKWAITING);
				addDescrInTB(lDescrs);

				this.pTracer.trace(this, 5, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			razFlagsMessagesSynchrones();
			
			java.lang.Object.instancehelper_notify(this);
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 249, 65, 69, 172, 114, 109, 109, 156, 115, 
				147, 110, 111, 237, 69, 100, 205, 205, 204, 167, 
				100, 168, 172, 115, 100, 103, 255, 1, 78, 100, 
				205, 141, 113, 110, 110, 110, 125, 106, 106, 113, 
				142, 235, 47, 100, 205, 141, 113, 110, 110, 110, 
				125, 106, 106, 113, 110, 234, 37, 99, 103, 38, 
				168, 141, 233, 69, 100, 205, 141, 113, 110, 110, 
				110, 125, 106, 106, 113, 142, 98
			})]
		private void execRequest(bool aWithSending, bool aWithReply)
		{
			
			int lWithReply = aWithReply ? 1 : 0;
			
			int lWithAddListner = lWithReply;
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_EXECREQUEST);
				lDescrs.appendDescr(LIB_ACTION, getActionIdInString());
				
				if (pCommClient.getTypeClient() == ILornetroClient.ETypeClient.qg)
					lDescrs.appendDescr(LIB_TIMEOUT, this.pTimeWaitMax);
				
				lDescrs.appendDescr(LIB_WITHADDLISTNER, lWithAddListner != 0);
				
				this.pTracer.trace(this, 1, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			// Listeners are added only when a reply is waited for. The finally
			// block removes them under the same condition, so they never pile up.
			if (lWithAddListner != 0)
			{
				this.pConnClient.addSegmentListner(this);
				this.pConnClient.addExceptionListner(this);
			}
			
			try
			{
				
				// Taken before the memorized exception is cleared and before sending, so the send
				// phase in the duration trace includes both steps.
				this.pTimeBeforeSend = java.lang.System.currentTimeMillis();
				
				razMemorizedException();
				
				if (aWithSending)
					execSending(lWithReply != 0);
				
				this.pTimeBeforeWait = java.lang.System.currentTimeMillis();
				
				// If waiting for reply process waits.
				if (this.pCommClient.getTypeClient() == ILornetroClient.ETypeClient.qg && lWithReply != 0)
				{
					waitReply();
					this.pTimeAfterWait = java.lang.System.currentTimeMillis();
				}
			}
			catch (CCommException cs)
			{
				throw new CCommException(CCommException.CANT_SEND, cs, CStringFacilities.sprintf("Unable to send request=[%s]", getActionIdInString()));
			}
			finally
			{
				if (lWithAddListner != 0)
				{
					this.pConnClient.removeSegmentListner(this);
					this.pConnClient.removeExceptionListner(this);
				}
				
				if (this.pTracer.isTraceDebugOn())
				{
					CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
					lDescrs.appendMethodName(LIB_METHOD_EXECREQUEST);
					lDescrs.append(LIB_AFTER);
					lDescrs.appendDescr(LIB_REQUEST, getActionIdInString());
					addDescrInTB(lDescrs);
					dunmpDurationInTB(lDescrs);

					this.pTracer.trace(this, 9, lDescrs);
					this.pTracer.pushTraceBuffer(lDescrs);
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 113, 98, 109, 105
			})]
		public virtual String toStringDescr()
		{
			// The initial capacity comes from getLengthOfDescr, so subclasses can size the buffer
			// by overriding it.
			StringBuilder lSB = new StringBuilder(getLengthOfDescr());
			addDescrInSB(lSB);
			
			return lSB.toString();
		}
		
		[LineNumberTable(873)]
		public virtual int getLengthOfDescr()
		{
			return 256;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 216, 130, 99, 99, 103, 100, 133, 236, 71, 
				255, 2, 74, 227, 55, 227, 72, 227, 71, 233, 69, 
				100, 235, 69, 103, 229, 70, 249, 70, 232, 69, 
				114, 110, 110, 110, 117, 113, 111, 116, 116, 116, 
				112, 206, 100, 106, 148, 110, 106, 116, 100, 106, 
				110, 106, 101, 177
			})]
		private void execWaiting()
		{
			
			bool lInterrupted = false;
			bool lTimeOut = false;
			
			long lToday = java.lang.System.currentTimeMillis();
			long lDurWait = 0;
			
			long lPercent = 0;
			
			// Trace the sleep
			this.pConnClient.initLogicalWait();
			
			// Waiting ...
			try
			{
				
				java.lang.Object.instancehelper_wait(this, pTimeWaitMax);
			}
			catch (InterruptedException)
			{
				
				// Ok for InterruptedException
				lInterrupted = true;
			}
			
			// Calcul of the wainting duration of wainting
			lDurWait = java.lang.System.currentTimeMillis() - lToday;
			
			if (!lInterrupted)
			{
				
				// Calculate the percent for timeout
				long lRemainingTime = pTimeWaitMax - lDurWait;
				// A maximum of 0 always lands here, because the remaining time is then at most 0,
				// so the division below never divides by zero.
				if (lRemainingTime < 1)
					lTimeOut = true;
				else
				{
					lPercent = (lRemainingTime * 100) / pTimeWaitMax;
					lTimeOut = (lPercent < 3);
				}
			}
			
			if (this.pTracer.traceLevelFilter(5))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_EXEC_WAIT);
				lDescrs.append(LIB_AFTER);
				lDescrs.appendDescr(LIB_DURATION, lDurWait, pTimeWaitMax);
				lDescrs.appendDescr(LIB_TIMEOUT, lTimeOut, lPercent);
				lDescrs.appendDescr(LIB_INTERRUPTED, lInterrupted);
				lDescrs.appendDescr(LIB_COMPLETE, isComplete());
				lDescrs.appendDescr(LIB_HAS_MESS_SYNCHRONE, hasMessSynchrone());
				lDescrs.appendDescr(LIB_HAS_MEMORISED_EXCEPION, hasMemorizedException());

				this.pTracer.trace(this, 5, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			// The timeout message carries the elapsed and maximum durations plus this request's
			// description; waitReply uses the TIMEOUT reason to decide whether to restart.
			if (lTimeOut)
			{
				
				StringBuilder lDescrs = new StringBuilder(32);
				CStringFacilities.addInStringDescr(lDescrs, LIB_DURATION, lDurWait, pTimeWaitMax);
				CStringFacilities.addInStringDescr(lDescrs, LIB_TIMEOUT, lTimeOut);
				addDescrInSB(lDescrs);
				
				throw new CCommException(CCommException.TIMEOUT, lDescrs.toString());
			}
			
			// all other exceptions are interupt
			if (lInterrupted)
			{
				
				StringBuilder lDescrs = new StringBuilder(32);
				CStringFacilities.addInStringDescr(lDescrs, LIB_DURATION, lDurWait);
				addDescrInSB(lDescrs);
				
				throw new CCommException(CCommException.INTERRUPTED, lDescrs.toString());
			}
		}
		
		[LineNumberTable(new byte[]
			{
				158, 187, 162, 105, 146
			})]
		public virtual evtarix.x3.comm.protocol.client.IConnClient getConn()
		{
			if (this.pConnClient == null)
				this.pConnClient = this.pCommClient.getConnClient();
			
			return this.pConnClient;
		}
		
		[LineNumberTable(863)]
		public virtual ICommClient getExtremite()
		{
			return this.pCommClient;
		}

		[LineNumberTable(new byte[]
			{
				159, 27, 98, 201, 143
			})]
		private void adjustTimeOut()
		{
			if (this.pHasMessSynchroneDebugger)
				setTimeWait(180000 * 20);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(938)]
		private bool hasMessSynchroneDebugger()
		{
			return this.pHasMessSynchroneDebugger;
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 79, 162, 108
			})]
		[Obsolete]
		public CCommRequestSeg(ICommClient aCommClient, CCommReply aReply)
			: this(aCommClient, aReply, null)
		{
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 4, 98, 105, 159, 1, 117, 45
			})]
		protected internal virtual CStructIstDatas buildIstDatasOfAction(String aTdoTypedString)
		{
			
			if (CStructResu.isTdoTypedString(aTdoTypedString))
				return new CStructIstDatas(this.pTracer, aTdoTypedString, this.pCommClient.getRemoteProtocolNum());
			else
				return new CStructIstDatas(this.pTracer, 122, aTdoTypedString, this.pCommClient.getRemoteProtocolNum());
		}

		[LineNumberTable(824)]
		public virtual String formatDuration()
		{
			return dunmpDurationInTB(new CTraceBuffer(96)).toString();
		}

		[LineNumberTable(859)]
		public virtual long getDuration()
		{
			return this.pTimeBeforeWait;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(882)]
		protected internal virtual Exception getMemorizedException()
		{
			return this.pMemorizedException;
		}
		
		[LineNumberTable(891)]
		[Signature("()Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;")]
		internal virtual ArrayList getReceivedSegments()
		{
			// Hands out the live list, not a copy.
			return this.pReceivedSegments;
		}

		[LineNumberTable(895)]
		public virtual CCommReply getReply()
		{
			return this.pReply;
		}

		[LineNumberTable(904)]
		public virtual long getTimeCreate()
		{
			return this.pTimeCreate;
		}

		[LineNumberTable(913)]
		public virtual long getTotalDuration()
		{
			// Measured from construction up to the moment of the call, so the value keeps growing
			// while the request lives.
			return java.lang.System.currentTimeMillis() - this.pTimeCreate;
		}
		
		[LineNumberTable(new byte[]
			{
				158, 168, 98, 131
			})]
		public virtual bool hasDataReceived()
		{
			return false;
		}
		
		[LineNumberTable(new byte[]
			{
				158, 152, 162, 112, 109, 109, 110, 112, 205, 105, 
				143, 232, 70, 136
			})]
		public virtual bool listenException(Exception e)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_LISTEN_EXCEPTION);
				lDescrs.appendDescr("Throwable", e);
				
				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
			
			if (this.pReply != null)
				this.pReply.setStatusNOTOK(e);
			else
				setMemorizedException(e);
			
			// If exception arrives, we no more listen it
			breakWaiting(false);
			
			return true;
		}
		
		[LineNumberTable(new byte[]
			{
				158, 135, 162, 104, 104
			})]
		public virtual void releaseRefs()
		{
			pCommClient = null;
			pConnClient = null;
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 132, 129, 67, 107
			})]
		public virtual void sendAction(bool aWithReply)
		{
			execRequest(WITH_SENDING, aWithReply);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
			{
				158, 128, 97, 67, 104, 105, 200, 112, 109, 109, 
				115, 115, 112, 175
			})]
		protected internal virtual void setFlagsMessagesSynchrones(bool aServerDebuggerOn)
		{
			
			this.pHasMessSynchrone = true;
			if (!this.pHasMessSynchroneDebugger)
				this.pHasMessSynchroneDebugger = aServerDebuggerOn;
			
			if (this.pTracer.traceLevelFilter(9))
			{
				
				CTraceBuffer lDescrs = this.pTracer.popTraceBuffer();
				lDescrs.appendMethodName(LIB_METHOD_SETFLAGMESS);
				lDescrs.appendDescr(LIB_HAS_MESS_SYNCHRONE, this.pHasMessSynchrone);
				lDescrs.appendDescr(LIB_HAS_MESS_SYNCDEBUG, this.pHasMessSynchroneDebugger);

				this.pTracer.trace(this, 9, lDescrs);
				this.pTracer.pushTraceBuffer(lDescrs);
			}
		}
		
		[LineNumberTable(new byte[]
			{
				158, 119, 130, 111
			})]
		public virtual void setTimeWaitMini()
		{
			setTimeWait(TIME_MINI);
		}

		[LineNumberTable(1129)]
		[Obsolete]
		public override String toString()
		{
			return toStringDescr();
		}

		[LineNumberTable(new byte[]
			{
				158, 112, 162, 103, 105, 109, 119, 38, 199, 108, 
				109, 109, 99, 101, 101, 155, 153, 167
			})]
		public virtual String toStringDescr(int aWhat, int aKind)
		{
			StringBuilder lSB = new StringBuilder();
			if (aWhat == DESCR_MESS_S || aWhat == DESCR_ALL_MESS)
			{
				lSB.append("\nMessS:");
				lSB.append(this.pSegmentToSend == null ? LIB_NULL : this.pSegmentToSend.toString());
			}
			if (aWhat == DESCR_MESS_R || aWhat == DESCR_ALL_MESS)
			{
				lSB.append("\nMessR:");
				int n = this.pReceivedSegments.size();
				int i = 0;
				while (i < n)
				{
					if (aKind == DESCR_FULL)
						((CSegment) this.pReceivedSegments.get(i)).addDescrFullInSB(lSB);
					else
						((CSegment) this.pReceivedSegments.get(i)).addDescrInSB(lSB);
					i++;
				}
			}
			
			return lSB.toString();
		}

		[LineNumberTable(new byte[]
			{
				158, 105, 130, 105, 105
			})]
		public virtual String toStringDescrMini()
		{
			StringBuilder lSB = new StringBuilder(64);
			addDescrMiniInSB(lSB);
			
			return lSB.toString();
		}

		[ThrowsAttribute(new String[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				158, 96, 98, 136, 107
			})]
		public virtual void waitEndResponse(evtarix.x3.comm.protocol.client.IConnClient aConnClient)
		{
			this.pConnClient = aConnClient;
			execRequest(WITHOUT_SENDING, WITH_REPLY);
		}

		[LineNumberTable(1343)]
		public virtual String whichListnerAmI()
		{
			return CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this));
		}
	}
}
