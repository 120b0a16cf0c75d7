/*
 * Client end of a connection to a host and port: open() resolves the host, opens a keep-alive
 * socket, hands it to the base connection and starts it. Segments read by the base class arrive in
 * dispatchSegment and go to a list of segment listeners, while failures go to a list of exception
 * listeners. As a segment listener itself, it writes each segment it is given onto its own socket.
 * Both lists are created only by the host/port constructor; with the socket constructor the
 * listener methods do nothing and the counts report -1.
 */
namespace com.lornetro.x3.comm.protocol
{
	using ITracer = com.lornetro.tracecli.ITracer;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using InetAddress = java.net.InetAddress;
	using Socket = java.net.Socket;
	using StringBuilder = java.lang.StringBuilder;
	using UnknownHostException = java.net.UnknownHostException;
	using ikvm.extensions;
	
	public abstract class CConnClient : CConnection, evtarix.x3.comm.protocol.client.IConnClient, ISegmentListner
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ib()
		{
		}

		internal const string LIB_HOST = "host";
		
		internal const string LIB_INET = "HostInetaddress";
		
		internal const string LIB_METHOD_DISPATCH_E = "dispatchException";
		
		internal const string LIB_METHOD_DISPATCH_S = "dispatchSegment";
		
		internal const string LIB_METHOD_NEWSOCK = "newSocket";
		
		internal const string LIB_METHOD_OPEN = "open";
		
		internal const string LIB_METHOD_VERIF = "verifyAddress";
		
		internal const string LIB_PORT = "port";
		
		public const string TRACER_MODULE_NODE = "node";
		
		/// <summary>
		/// Created, like pSegmentListners, only by the host/port constructor, so it stays null for
		/// a connection built on an existing socket.
		/// </summary>
		private CListnersOfException pExceptionListners;
		
		private string pHost;
		
		/// <summary>
		/// Set by open() through verifyAddress, and null until then.
		/// </summary>
		private java.net.InetAddress pHostInetaddress;
		
		private int pPort;

		private CListnersOfSegment pSegmentListners;

		/// <summary>
		/// Order matters: the address must be resolved before newSocket uses it, and the socket
		/// must be set before startConn. If either step fails, it throws CCommException with code
		/// CANT_OPEN and startConn is not reached.
		/// </summary>
		public virtual void  open()
		{
			if (isTraceDebugOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName(LIB_METHOD_OPEN);
				tB.appendDescr(LIB_HOST, new string[]{pHost});
				tB.appendDescr(LIB_PORT, pPort);
				pTracer.trace(this, 9, tB);
				pTracer.pushTraceBuffer(tB);
			}
			pHostInetaddress = verifyAddress(pHost);
			setSocket(newSocket());
			startConn();
		}

		/// <summary>
		/// Host and Port go ahead of the base class's entries, so they lead the description used in
		/// exception messages.
		/// </summary>
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Host", pHost);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Port", pPort);
			base.addDescrInSB(aSB);
			return aSB;
		}
		
		public virtual void  razSegmentListeners()
		{
			if (pSegmentListners != null)
				pSegmentListners.clear();
		}
		
		public virtual void  razExceptionListeners()
		{
			if (pExceptionListners != null)
				pExceptionListners.clear();
		}
		
		public virtual InetAddress getCliInetAddresss()
		{
			if (pSocket != null)
				return pSocket.getLocalAddress();
			return null;
		}

		/// <summary>
		/// A failure while notifying the exception listeners is only traced, not rethrown.
		/// </summary>
		internal override void  dispatchException(System.Exception e)
		{
			if (isTraceConnectionOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName(LIB_METHOD_DISPATCH_E);
				tB.appendDescr("Throwable", e.getClass());
				if (pTracer.isTraceDebugOn())
					tB.append('\n').appendDescr(e);
				pTracer.trace(this, 10, tB);
				pTracer.pushTraceBuffer(tB);
			}
			try
			{
				pExceptionListners.dispatchException(e);
			}
			catch(System.Exception ex)
			{
				pTracer.trace(this, LIB_METHOD_DISPATCH_E, ex);
			}
		}
		
		public virtual InetAddress getHostInetAddresss()
		{
			return pHostInetaddress;
		}
		
		/// <summary>
		/// Builds text such as "Can't open socket.(&lt;description&gt;). &lt;class
		/// name&gt;.&lt;localized message&gt;", where the description comes from addDescrInSB.
		/// </summary>
		private string buildExceptionMessage(string aMessage, System.Exception aError)
		{
			StringBuilder messageBuilder = new StringBuilder(128);
			messageBuilder.append(aMessage);
			messageBuilder.append('(');
			addDescrInSB(messageBuilder);
			messageBuilder.append(')');
			messageBuilder.append('.');
			messageBuilder.append(' ');
			messageBuilder.append(com.lornetro.util.CStringFacilities.getClasseName(aError.getClass()));
			messageBuilder.append('.');
			messageBuilder.append(aError.getLocalizedMessage());
			return messageBuilder.ToString();
		}
		
		/// <summary>
		/// Resolves the name with InetAddress.getByName and turns an unknown host into a
		/// CCommException CANT_OPEN carrying the connection description.
		/// </summary>
		public virtual InetAddress verifyAddress(string aHostName)
		{
			if (isTraceBufferOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName(LIB_METHOD_VERIF);
				tB.appendDescr(LIB_HOST, new string[]{pHost});
				pTracer.trace(this, 9, tB);
				pTracer.pushTraceBuffer(tB);
			}
			try
			{
				return InetAddress.getByName(aHostName);
			}
			catch(UnknownHostException e)
			{
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_OPEN, e, buildExceptionMessage("Can't verify Address.", e));
			}
		}

		/// <summary>
		/// Reads pHostInetaddress and pPort, so it must follow verifyAddress as in open(). Any Java
		/// exception from the connect is traced and rethrown as CCommException CANT_OPEN.
		/// </summary>
		private Socket newSocket()
		{
			if (isTraceDebugOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName(LIB_METHOD_NEWSOCK);
				tB.appendDescr(LIB_INET, new string[]{pHostInetaddress.ToString()});
				pTracer.trace(this, 9, tB);
				pTracer.pushTraceBuffer(tB);
			}
			try
			{
				Socket socket = new Socket(pHostInetaddress, pPort);
				// TCP keep-alive lets a dead peer be noticed on an idle connection.
				socket.setKeepAlive(true);
				return socket;
			}
			catch(java.lang.Exception e)
			{
				pTracer.trace(this, LIB_METHOD_NEWSOCK, e);
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_OPEN, e, buildExceptionMessage("Can't open socket.", e));
			}
		}
		
		/// <summary>
		/// Wraps a socket that is already open; no host, port or listener lists are set.
		/// </summary>
		public CConnClient(ITracer aTracer, ESegmentKind aKindOfReadSeg, IConnConfig aConnConfig, Socket aSocket, string aConnectionUsage) : base(aTracer, aKindOfReadSeg, aConnConfig, aSocket, aConnectionUsage)
		{
			pHostInetaddress = null;
		}
		
		public CConnClient(ITracer aTracer, ESegmentKind aKindOfSeg, IConnConfig aConnConfig, string aHost, int aPort, string aConnectionUsage) : base(aTracer, aKindOfSeg, aConnConfig, (Socket) null, aConnectionUsage)
		{
			pHostInetaddress = null;
			pHost = aHost;
			pPort = aPort;
			pSegmentListners = new CListnersOfSegment(aTracer, (CConnection) this);
			pExceptionListners = new CListnersOfException(aTracer);
		}
		
		public virtual void  addExceptionListner(IExceptionListner aExceptionListner)
		{
			if (pExceptionListners != null)
				pExceptionListners.addListner(aExceptionListner);
		}
		
		public virtual void  addSegmentListner(ISegmentListner aSegmentListner)
		{
			if (pSegmentListners != null)
				pSegmentListners.addListner(aSegmentListner);
		}

		/// <summary>
		/// The base connection is closed first, then both listener lists are emptied so none is
		/// still held after the close.
		/// </summary>
		internal override void  close()
		{
			base.close();
			if (isTraceCallsOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName("close");
				tB.append("close_Listeners");
				pTracer.trace(this, 1, tB);
				pTracer.pushTraceBuffer(tB);
			}
			razSegmentListeners();
			razExceptionListeners();
		}

		/// <summary>
		/// False for the literal host name "localhost" or when the resolved host address equals
		/// this side's local address. It reads pHost and pHostInetaddress, so open() must have run.
		/// </summary>
		public virtual bool connectedWithOtherMachine()
		{
			return !pHost.Equals("localhost") && !pHostInetaddress.Equals(getCliInetAddresss());
		}
		
		/// <summary>
		/// An exception thrown by a segment listener goes on to the exception listeners instead of
		/// back to the caller.
		/// </summary>
		internal override void  dispatchSegment(CSegment aSegment)
		{
			if (isTraceBufferOn())
			{
				CTraceBuffer tB = pTracer.popTraceBuffer();
				tB.appendMethodName(LIB_METHOD_DISPATCH_S);
				tB.append(aSegment.getDescr());
				pTracer.trace(this, 10, tB);
				pTracer.pushTraceBuffer(tB);
			}
			try
			{
				pSegmentListners.dispatchSegment(aSegment);
			}
			catch(System.Exception throwable)
			{
				dispatchException(throwable);
			}
		}
		
		public virtual string getCliHostname()
		{
			InetAddress tmpObj = getCliInetAddresss();
			if (tmpObj != null)
			{
				return tmpObj.ToString();
			}
			return null;
		}
		
		public virtual string getHostHostname()
		{
			InetAddress tmpObj = getHostInetAddresss();
			if (tmpObj != null)
			{
				return tmpObj.ToString();
			}
			return null;
		}
		
		public override int getLengthOfDescr()
		{
			int length = 64;
			length += base.getLengthOfDescr();
			return length;
		}
		
		/// <summary>
		/// -1 marks a connection with no listener list, as opposed to an empty list, which gives 0.
		/// </summary>
		public virtual int getNbExceptionListners()
		{
			if (pExceptionListners == null)
				return - 1;
			return pExceptionListners.size();
		}
		
		public virtual int getNbSegmentListners()
		{
			if (pSegmentListners == null)
				return - 1;
			return pSegmentListners.size();
		}
		
		public virtual int getPort()
		{
			return pPort;
		}
		
		/// <summary>
		/// A write failure is traced and handed to the exception listeners, and true is returned in
		/// every case.
		/// </summary>
		public virtual bool listenSegment(CSegment aSegment)
		{
			try
			{
				writeSegment(aSegment);
			}
			catch(System.Exception e)
			{
				pTracer.trace(this, "listenSegment", e);
				dispatchException(e);
			}
			return true;
		}

		public virtual ISegmentListner popSegmentListner()
		{
			if (pSegmentListners == null)
				return null;
			return (ISegmentListner) pSegmentListners.popListner();
		}
		
		/// <summary>
		/// Same effect as addExceptionListner: both call addListner.
		/// </summary>
		public virtual void  pushExceptionListner(IExceptionListner aExceptionListner)
		{
			if (pExceptionListners != null)
				pExceptionListners.addListner(aExceptionListner);
		}
		
		public virtual void  pushSegmentListner(ISegmentListner aSegmentListner)
		{
			if (pSegmentListners != null)
				pSegmentListners.addListner(aSegmentListner);
		}
		
		public virtual IExceptionListner removeExceptionListner()
		{
			if (pExceptionListners == null)
				return null;
			return (IExceptionListner) pExceptionListners.popListner();
		}
		
		public virtual void  removeExceptionListner(IExceptionListner aExceptionListner)
		{
			if (pExceptionListners != null)
				pExceptionListners.removeListner(aExceptionListner);
		}
		
		/// <summary>
		/// The current segment is reset even when there is no listener list.
		/// </summary>
		public virtual void  removeSegmentListner(ISegmentListner aSegmentListner)
		{
			if (pSegmentListners != null)
				pSegmentListners.removeListner(aSegmentListner);
			razCurrentSegment();
		}
		
		public virtual void  setExceptionListner(IExceptionListner aExceptionListner)
		{
			if (pExceptionListners != null)
				pExceptionListners.setListner(aExceptionListner);
		}
		
		public virtual void  setSegmentListner(ISegmentListner aSegmentListner)
		{
			if (pSegmentListners != null)
				pSegmentListners.setListner(aSegmentListner);
		}
		
		/// <summary>
		/// The flag is passed on to both listener lists so their tracing follows this connection's.
		/// </summary>
		public override void  setTraceThisConnection(bool aFlag)
		{
			base.setTraceThisConnection(aFlag);
			if (pSegmentListners != null)
				pSegmentListners.setTraceThisListner(aFlag);
			if (pExceptionListners != null)
				pExceptionListners.setTraceThisListner(aFlag);
		}
		
		/// <summary>
		/// Uses the runtime class, so a subclass such as CConnClientFlow reports its own name.
		/// </summary>
		public virtual string whichListnerAmI()
		{
			return com.lornetro.util.CStringFacilities.getClasseName(this.getClass());
		}
	}
}
