/*
 * Shared base for communication clients that tracks the server connection state, the remote
 * protocol number and the last close exception, and sends segments. writeSegment takes one of two
 * paths. A client of type qg writes through its own connection client. Every other type goes
 * through the automate and can block until a reply arrives. For a blocking send, armWaitForReply,
 * waitForReply and notifyReceiveReply coordinate through the clocker monitor. Subclasses supply
 * closeClient, the two listen methods and getClientInfos, and the constructor registers each
 * instance with the MBean server.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.jmx;
using com.lornetro.x3.comm.protocol;
using evtarix.x3.comm.protocol;
using evtarix.x3.comm.protocol.client;
using System.Threading;


namespace com.lornetro.x3.comm.util
{
  
#pragma warning disable 109

    [Implements(new string[] {
		"com.lornetro.x3.comm.util.ICommClient", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber", "com.lornetro.util.IIdentifiable"
	})]
	public abstract class CCommClientBase : java.lang.Object, ICommClient, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber, com.lornetro.util.IIdentifiable
    {
        
#pragma warning restore 109

        // Written by addDescrInSB in place of the connection client's description when pConnClient
        // is null.
        internal const string LABEL_NOCONNCLIENT = "no connclient";
        
        // Several LIB_ values match the keys and method names written literally into trace buffers
        // by setServerConnected, setRemoteProtocolNum and setTraceThisCommCli.
        internal const string LIB_CONNECTED = "Connected";
        
        protected internal const string LIB_FROM_SAME_THREAD = "FromSameThread";
        
        protected internal const string LIB_HAS_CLOSE_EXCEP = "hasCloseException";
        
        internal const string LIB_HASCONN = "hasConnClient";
        
        protected internal const string LIB_METHOD_CLOSE_CLI = "closeClient";
        
        internal const string LIB_METHOD_SET_RPNUM = "setRemoteProptocoNum";
        
        internal const string LIB_METHOD_SETTRACE = "setTraceThisCommCli";
        
        internal const string LIB_METHOD_SSC = "setServerConnected";
        
        internal const string LIB_PROTOCOLNUM = "ProtocolNum";
        
        internal const string LIB_TRACEON = "traceOn";
        
        public const string STRING_EMPTY = "";
        
		// Connection path for every client type other than qg; it stays null until setAutomate is
		// called, and writeSegment returns without sending while it is null.
		protected internal IAutomate automate;
        
        [Modifiers(Modifiers.Private | Modifiers.Final)]
		private CLocker clocker;
        
        // Set by notifyReceiveReply and cleared when a wait is armed; read and written only while
        // holding clocker.
        private bool replyReceived;
        
        // True from armWaitForReply until the matching armed wait in waitForReply ends.
        private bool replyArmed;
        
        // Stored and returned as given; nothing here reads it.
        private CCommRequestSeg currentRequest;
        
        // Read and written only under the instance lock, through getCloseException and
        // memoCloseException.
        private CCommException pCloseException;
        
		protected internal CCommConfig pCommConfig;
        
		// getConnClient and hasConnClient use this field only for qg clients, but the description
		// methods, setConnActivityTracer and noBlockEnd read it directly whatever the type.
		protected internal IConnClient pConnClient;
        
        // Only one of the conditions isServerConnected checks.
        private bool pServerConnected;
        
        // -1 stands for no known PID; setServerConnected(false) resets it to -1.
        private int pServerPID;
        
		protected internal com.lornetro.tracecli.ITracer pTracer;
        
		protected internal bool pTraceThisCommCli;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ILornetroClient.ETypeClient typeClient;
        
        // Set by noBlockEnd and setWantEnd and read through isWantEnd.
        internal bool wantEnd;
        
        public abstract string getClientInfos();
        
        // Called by noBlockEnd with aFromSameThread false and a new CCommException(0), and by
        // writeSegment with the failing exception when the remote socket closed.
        protected internal abstract void closeClient(bool aFromSameThread, CCommException aCloseException);
        
        [HideFromJava]
		public abstract bool listenException(System.Exception p0);
        
        [HideFromJava]
		public abstract bool listenSegment(CSegment p0);
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(393)]
		public virtual bool isServerConnected()
        {
            // The flag alone is not enough: a connection client must also exist and have a socket
            // that reports connected. For a non-qg client this checks the automate's connection.
            return pServerConnected && getConnClient() != null && getConnClient().getSocket() != null && getConnClient().getSocket().isConnected();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(333)]
		public virtual bool hasCloseException()
        {
            // Goes through the synchronized getter, so it sees the value last stored by
            // memoCloseException.
            return getCloseException() != null;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(208)]
		public virtual CCommException getCloseException()
        {
            return pCloseException;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(613)]
		public virtual string toStringDescr()
        {
            return toStringDescr(" ");
        }
        
        [LineNumberTable(new byte[]
		{
			159, 20, 66, 104
		})]
		protected internal virtual void setConfig(CCommConfig aCommConfig)
        {
            pCommConfig = aCommConfig;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 114, 100, 233, 70, 105,
			239, 70, 143, 100, 137, 109, 38, 134,
			100, 137, 109, 38, 198
		})]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aSeparator)
        {
            // A null separator joins the parts with nothing between them. Without a connection
            // client, only the "no connclient" label follows the connection flag.
            CStringFacilities.addInStringDescr(aSB, "ServerConnected", isServerConnected());
            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }
            if (pConnClient == null)
            {
                aSB.append("no connclient");
            }
            else
            {
                pConnClient.addDescrInSB(aSB, aSeparator);
                if (aSeparator != null)
                {
                    aSB.append(aSeparator);
                }
                CStringFacilities.addInStringDescr(aSB, "NbExceptionListners", pConnClient.getNbExceptionListners());
                if (aSeparator != null)
                {
                    aSB.append(aSeparator);
                }
                CStringFacilities.addInStringDescr(aSB, "NbSegmentListners", pConnClient.getNbSegmentListners());
            }
            return aSB;
        }

        [LineNumberTable(222)]
		public virtual CCommConfig getConfig()
        {
            return pCommConfig;
        }
        
        [LineNumberTable(324)]
		public virtual ILornetroClient.ETypeClient getTypeClient()
        {
            return typeClient;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 57, 66, 110, 142, 105, 159, 29
		})]
		protected internal virtual bool hasConnClient()
        {
            // A qg client counts as having one as soon as the field is set, even if its socket is
            // closed. Other types need the automate's connection to have a connected socket.
            if (getTypeClient() == ILornetroClient.ETypeClient.qg)
            {
                return pConnClient != null;
            }
            return automate != null && automate.getConnection() != null && automate.getConnection().getSocket() != null && automate.getConnection().getSocket().isConnected();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 83, 162, 110, 104, 105, 146
		})]
		public virtual IConnClient getConnClient()
        {
            // Other types return the automate's current connection, cast to IConnClient, and
            // return null while no automate is set.
            if (getTypeClient() == ILornetroClient.ETypeClient.qg)
            {
                return pConnClient;
            }
            if (automate != null)
            {
                return (IConnClient)automate.getConnection();
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(229)]
		private int getConfigProtocolNum()
        {
            return getConfig().getConfigProtocolNum();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(295)]
		public virtual int getRemoteProtocolNum()
        {
            // With no usable connection client, the configured number is returned instead, so
            // pCommConfig must be set for this path.
            if (!hasConnClient())
            {
                return getConfigProtocolNum();
            }
            return getConnClient().getRemoteProtocolNum();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 35, 66, 104
		})]
		protected internal virtual void memoCloseException(CCommException e)
        {
            pCloseException = e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 11, 98, 110, 109, 109, 110, 115,
			111, 141, 105, 143
		})]
		protected internal virtual void setRemoteProtocolNum(int aVersNumber)
        {
            // The call is traced before the hasConnClient check, so it is logged even when the
            // value is then dropped. The buffer is borrowed from the tracer and handed back once
            // traced.
            if (pTracer.isTraceCallsOn())
            {
                com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("setRemoteProptocoNum");
                cTraceBuffer.appendDescr("ProtocolNum", aVersNumber);
                cTraceBuffer.appendDescr("hasConnClient", hasConnClient());
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            // Without a connection client the number is not kept here, and getRemoteProtocolNum
            // keeps returning the configured number.
            if (hasConnClient())
            {
                getConnClient().setRemoteProtocolNum(aVersNumber);
            }
        }
        
        [LineNumberTable(new byte[]
		{
			158, 253, 130, 104
		})]
		protected internal virtual void setServerPID(int aPID)
        {
            pServerPID = aPID;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 4, 129, 67, 136, 105, 168, 111,
			109, 109, 115, 111, 175
		})]
		protected internal virtual void setServerConnected(bool aServerConnected)
        {
            // Holds the same instance lock as isServerConnected. Passing false also resets the PID
            // to -1, while passing true leaves the PID as it was.
            pServerConnected = aServerConnected;
            if (!pServerConnected)
            {
                setServerPID(-1);
            }
            if (pTracer.traceLevelFilter(1))
            {
                com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("setServerConnected");
                cTraceBuffer.appendDescr("Connected", pServerConnected);
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(624)]
		public virtual string toStringDescr(string aSeparator)
        {
            // 256 is only the starting capacity; the builder grows if the description is longer.
            return addDescrInSB(new java.lang.StringBuilder(256), aSeparator).toString();
        }
        
        // Arms the next waitForReply, so a reply that arrives before the wait starts is remembered.
        protected internal virtual void armWaitForReply()
        {
            lock (clocker)
            {
                // Clearing the flag here keeps a reply left over from an earlier exchange from
                // releasing the new wait.
                replyArmed = true;
                replyReceived = false;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 241, 162, 142, 108, 191, 54, 3,
			99, 136
		})]
		public virtual void waitForReply()
        {
            try
            {
                // The caller sleeps on the shared lock until notifyReceiveReply calls notify. When
                // armWaitForReply armed the wait, a reply that arrives before this wait starts is
                // remembered by replyReceived.
                lock (clocker)
                {
                    if (replyArmed)
                    {
                        // The flag is checked again after each wake, so the wait ends only once a
                        // reply has been signalled. If the reply came before the wait began, the
                        // loop does not wait at all.
                        while (!replyReceived)
                        {
                            java.lang.Object.instancehelper_wait(clocker);
                        }
                        // Disarming means the next call without armWaitForReply takes the
                        // single-wait branch.
                        replyArmed = false;
                    }
                    else
                    {
                        // The unarmed path waits for one notify and neither reads nor clears
                        // replyReceived, so a notify sent before this point is not seen here.
                        java.lang.Object.instancehelper_wait(clocker);
                    }
                }
            }
            catch (java.lang.Exception ex)
            {
                // Any java.lang.Exception raised while waiting, including an interrupt, is printed
                // and swallowed, and the method returns normally to its caller.
                java.lang.Throwable.instancehelper_printStackTrace(ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 162, 233, 32, 232, 73, 200,
			232, 74, 136, 232, 72, 109, 104, 104,
			168, 110
		})]
		public CCommClientBase(ITracer aTracer, CCommConfig aCommConfig, ILornetroClient.ETypeClient atype)
        {
            // Every field the description methods read is set before the instance is registered
            // with the MBean server on the last line.
            pCloseException = null;
            pServerConnected = false;
            pServerPID = -1;
            pTraceThisCommCli = true;
            wantEnd = false;
            clocker = new CLocker(aTracer);
            typeClient = atype;
            pTracer = aTracer;
            setConfig(aCommConfig);
            CMBeanLoader.getMBeanServer().addMBean((com.lornetro.util.IIdentifiable)this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            return addDescrInSB(aSB, " ");
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 100, 66, 147, 105, 120, 152
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Mirrors addDescrInSB but leaves out the connection client's own description and the
            // no-connclient label.
            aTB.appendDescr("ServerConnected", isServerConnected());
            if (pConnClient != null)
            {
                aTB.appendDescr("NbExceptionListners", pConnClient.getNbExceptionListners());
                aTB.appendDescr("NbSegmentListners", pConnClient.getNbSegmentListners());
            }
            return aTB;
        }
        
        // Does nothing here; it is virtual so a subclass can override it.
        [LineNumberTable(190)]
		public virtual void closeHangUp()
        {
        }
        
        [LineNumberTable(194)]
		public virtual IAutomate getAutomate()
        {
            return automate;
        }

        [LineNumberTable(213)]
		public virtual CCommConfig getCommConfig()
        {
            return pCommConfig;
        }
        
        [LineNumberTable(248)]
		public virtual CCommRequestSeg getCurrentRequest()
        {
            return currentRequest;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(254)]
		public virtual string getIdObservable()
        {
            // Uses the simple class name, so every instance of the same subclass reports the same
            // id.
            return java.lang.Object.instancehelper_getClass(this).getSimpleName();
        }
        
        [LineNumberTable(264)]
		protected internal virtual int getInitialProtocolNum()
        {
            // Fixed value returned as is; it is not read from the configuration.
            return 150068;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 74, 162, 132, 105, 175
		})]
		public virtual int getLengthOfDescr()
        {
            // The base length is 64, plus the connection client's own length when one is set. For
            // example, a connection client reporting 120 gives 64 + 120 = 184.
            int len = 64;
            if (pConnClient != null)
            {
                len += pConnClient.getLengthOfDescr();
            }
            return len;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(307)]
		public virtual string getRemoteProtocolNumSrv()
        {
            // The numeric remote protocol is converted to its server string form;
            // setRemoteProtocolNumSrv performs the reverse conversion.
            return CCommProtocolNum.convertToProtocolNumSrv(pTracer, getRemoteProtocolNum());
        }
        
        [LineNumberTable(314)]
		public virtual int getServerPID()
        {
            return pServerPID;
        }
        
        [LineNumberTable(319)]
		public virtual ITracer getTracer()
        {
            return pTracer;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(358)]
		public virtual bool isRemoteProtocolNum130()
        {
            // The three isRemoteProtocolNum methods pass the current remote number and the
            // versions 130, 140 or 150 to CCommProtocolNum.isRemoteProtocolVers.
            return CCommProtocolNum.isRemoteProtocolVers(getRemoteProtocolNum(), 130);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(369)]
		public virtual bool isRemoteProtocolNum140()
        {
            return CCommProtocolNum.isRemoteProtocolVers(getRemoteProtocolNum(), 140);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(380)]
		public virtual bool isRemoteProtocolNum150()
        {
            return CCommProtocolNum.isRemoteProtocolVers(getRemoteProtocolNum(), 150);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(403)]
		public virtual bool isTypeInAckCallDefs()
        {
            // Plain integer comparison. For example, 150068 gives true and 150064 gives false.
            return getRemoteProtocolNum() >= 150065;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(413)]
		public virtual bool isVersionGreaterOrEqualThan(int aVersion)
        {
            // The comparison is inclusive, so the remote number equal to aVersion gives true.
            return getRemoteProtocolNum() >= aVersion;
        }
        
        [LineNumberTable(419)]
		public virtual bool isWantEnd()
        {
            return wantEnd;
        }
        
        [LineNumberTable(436)]
		public virtual bool mustTraceThisCommCli()
        {
            return pTraceThisCommCli;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 32, 98, 104, 145, 145, byte.MaxValue, 2,
			69, 105, byte.MaxValue, 4, 69, 227, 61, 130,
			135, 231, 57, 105, byte.MaxValue, 4, 69, 230,
			61, 131, 136, 234, 53, 99, 173, 105,
			byte.MaxValue, 6, 69, 227, 61, 130, 135, 228,
			57, 105, byte.MaxValue, 6, 69, 227, 61, 131,
			136, 195
		})]
		public virtual void noBlockEnd()
        {
            // The flag is set first in every case. The remaining steps run only when pConnClient
            // is a java.lang.Thread: interrupt it, call closeClient, then close the socket in
            // finally, so the socket close is still attempted when closeClient throws.
            wantEnd = true;
            if (pConnClient is java.lang.Thread)
            {
                ((java.lang.Thread)pConnClient).interrupt();
                try
                {
                    closeClient(false, new CCommException(0));
                }
                catch (java.lang.Exception ex)
                {
                    java.lang.Throwable.instancehelper_printStackTrace(ex);
                }
                finally
                {
                    try
                    {
                        if (pConnClient != null)
                        {
                            pConnClient.getSocket().close();
                        }
                    }
                    catch (java.io.IOException ioEx)
                    {
                        // An IOException from closing the socket is printed and not rethrown.
                        java.lang.Throwable.instancehelper_printStackTrace(ioEx);
                    }
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 26, 162, 142, 108, 112
		})]
		public virtual void notifyReceiveReply()
        {
            // Monitor.Enter and Exit on clocker take the same monitor as lock(clocker), which
            // notify requires. The flag is set before notify so that an armed waiter finds it on
            // waking. With no waiter present, the flag stays set for an armed wait that begins
            // later.
            Monitor.Enter(@clocker);
            try
            {
                replyReceived = true;
                // A single notify wakes at most one thread waiting on clocker.
                java.lang.Object.instancehelper_notify(clocker);
            }
            finally
            {
                Monitor.Exit(@clocker);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 23, 98, 106
		})]
		protected internal virtual void razCloseException()
        {
            // After this, hasCloseException returns false until memoCloseException stores a new
            // exception.
            memoCloseException(null);
        }
        
        [LineNumberTable(new byte[]
		{
			159, 22, 98, 104
		})]
		public virtual void setAutomate(IAutomate automate)
        {
            this.automate = automate;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 18, 130, 105, 143
		})]
		public virtual void setConnActivityTracer(IConnActivityTracer aConnActivityTracer)
        {
            // Uses the field directly, so a non-qg client only forwards the tracer if
            // setConnClient was called; otherwise nothing happens.
            if (pConnClient != null)
            {
                pConnClient.setConnActivityTracer(aConnActivityTracer);
            }
        }
        
        [LineNumberTable(new byte[]
		{
			159, 15, 130, 104
		})]
		protected internal virtual void setConnClient(IConnClient aConnClient)
        {
            pConnClient = aConnClient;
        }
        
        [LineNumberTable(new byte[]
		{
			159, 14, 162, 104
		})]
		public virtual void setCurrentRequest(CCommRequestSeg currentRequest)
        {
            this.currentRequest = currentRequest;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 6, 66, 149
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		protected internal virtual void setRemoteProtocolNumSrv(string aRemoteProtocolNumSrv)
        {
            // The conversion is declared to throw CCommException. If it does, setRemoteProtocolNum
            // is never reached.
            setRemoteProtocolNum(CCommProtocolNum.convertFromProtocolNumSrv(pTracer, aRemoteProtocolNumSrv));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 255, 162, 106
		})]
		public virtual void setServerNotConnected()
        {
            // Also resets the server PID to -1 through setServerConnected.
            setServerConnected(false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 251, 129, 67, 111, 109, 109, 110,
			111, 173, 104
		})]
		protected internal virtual void setTraceThisCommCli(bool aTraceOn)
        {
            // The trace is written before the flag changes, and is skipped entirely when level 1
            // is filtered out.
            if (pTracer.traceLevelFilter(1))
            {
                com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("setTraceThisCommCli");
                cTraceBuffer.appendDescr("traceOn", aTraceOn);
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            pTraceThisCommCli = aTraceOn;
        }
        
        [LineNumberTable(new byte[]
		{
			158, 248, 161, 67, 104
		})]
		public virtual void setWantEnd(bool wantEnd)
        {
            this.wantEnd = wantEnd;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 236, 65, 67, 142, byte.MaxValue, 0, 70,
			230, 59, 98, 107, 137, 200, 140, 205,
			164, 231, 70, 110, 214, 120, 108, 105,
			141, 238, 70
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public virtual void writeSegment(CSegment aSegment, bool askWaitForReply)
        {
            // The qg client writes straight through its own connection and never waits for a
            // reply. Any other type goes through the automate, which is the only path that honours
            // askWaitForReply.
            // The exception variable is rethrown unchanged with throw so that its original stack
            // is kept.
            if (typeClient == ILornetroClient.ETypeClient.qg)
            {
                try
                {
                    getConnClient().writeSegment(aSegment);
                }
                catch (CCommException cCommException)
                {
                    // Only a remote-socket-close error closes the client before the rethrow. Any
                    // other CCommException is rethrown without closing.
                    if (cCommException.isWhy(CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE))
                    {
                        closeClient(false, cCommException);
                    }
                    throw;
                }
                return;
            }
            // A non-qg client with no automate drops the segment without raising an error.
            if (automate == null)
            {
                return;
            }
            if (askWaitForReply)
            {
                // Arming before askWriteSegment means a reply notified while the write is still in
                // progress is not lost.
                armWaitForReply();
            }
            automate.askWriteSegment(aSegment);
            if (askWaitForReply)
            {
                waitForReply();
            }
            // Errors collected by the automate are checked after the send, and after the wait when
            // one was requested.
            if (!automate.isHasException())
            {
                return;
            }
            // The first recorded error is rethrown whenever at least one exception was stored.
            if (automate.getListException().size() < 1)
            {
                return;
            }
            java.lang.Exception firstException = (java.lang.Exception)automate.getListException().get(0);
            // Called before either throw below, whatever the type of the first exception.
            automate.resetException();
            if (firstException is CCommException)
            {
                throw (CCommException)firstException;
            }
            // Any error that is not a CCommException is wrapped with the CANT_SEND code, keeping
            // the original as its cause.
            throw new CCommException(CCommException.CANT_SEND, firstException);
        }
    }
}
