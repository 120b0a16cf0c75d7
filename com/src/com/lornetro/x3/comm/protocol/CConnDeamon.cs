/*
 * Runs a daemon thread that listens on a TCP server socket, accepts incoming sockets and wraps
 * each one in a CConnServer handler, chosen by an injected factory or else by the connection mode.
 * startServer has to be called first: it opens the ServerSocket with a 500 ms accept timeout,
 * starts the thread and marks the daemon opened. run then loops on accept until setContinue(false)
 * clears the continue flag, and closes the socket when it exits. Each handler is either handed to
 * an accept listener or started directly, and is kept in a Vector so that end can end every
 * handler before stopping the loop and waiting for the thread. A lock flag, shared between the
 * accept loop and callers, makes the loop close new sockets instead of handling them.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using java.net;
using java.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.jmx;
using com.lornetro.x3.comm.util.jmx;
using System.Runtime.CompilerServices;
using Enumeration = java.util.Enumeration;
using IOException = java.io.IOException;
using Object = java.lang.Object;
using String = System.String;
using StringBuilder = java.lang.StringBuilder;
namespace com.lornetro.x3.comm.protocol
{
    [JmxGenerate]
    [Implements(new string[]
    {
        "com.lornetro.util.IDescriber",
        "com.lornetro.tracecli.ITraceDescriber",
        "com.lornetro.util.IIdentifiable"
    })]
    public class CConnDeamon : Thread, IDescriber, ITraceDescriber, IIdentifiable
    {
        // Labels used as keys by the constructor trace and by addDescrInSB and addDescrInTB.
        internal const string LIB_MODOFCON = "ModOfConn";
        internal const string LIB_NB_CONNS = "NbConns";
        internal const string LIB_ISALIVE = "isAlive";
        internal const string LIB_SRVSOCK = "ServerSocket";
        internal const string DEFAULT_SERVER = "localhost";
        internal const int DEFAULT_PORT = 1801;
        private ITracer pTracer;
        // Set to true by setOpened only after startServer has started the thread. isOpened reads
        // it without a lock, which is why it is volatile.
        private volatile bool pOpened;
        // Loop condition of run, read under the instance lock through getContinue. Only end clears
        // it, by calling setContinue(false).
        private bool pContinue;
        // Null until startServer manages to bind. It is set back to null when binding fails or
        // when close runs.
        private ServerSocket pServerSocket;
        [Signature("Ljava/util/Vector<Lcom/lornetro/x3/comm/protocol/CConnServer;>;")]
        private Vector pConnexions;
        // Optional listener. When it is set, run passes each new handler to it instead of calling
        // startConn.
        private IAcceptListner pAcceptListner;
        // While true, run closes each accepted socket without building a handler. lock() and
        // setContinue(false) set it; only unlock clears it.
        private bool pLock;
        // The kinds are distinct bits, but the is...Conn tests compare with equality. A combined
        // value such as 3 therefore matches none of the tests from 2 to 8, and run falls through
        // to CConnServerFlow.
        public const int KIND_FLOW_CONN = 1;
        public const int KIND_REAL_NODES_CONN = 2;
        public const int KIND_SIMU_NODES_CONN = 4;
        public const int KIND_SIMU_ACTIONS_CONN = 8;
        private int pModeOfConn;
        private const string THREAD_NAME_PREFIXE = "X3_";
        private string pUsage;
        [JmxGenerate]
        private int pNbStartServer;
        // When this is set, it decides the handler type for every accepted socket, and the mode is
        // ignored.
        private IConnServerFactory pConnServerfactory;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            112,
            162,
            103,
            109,
            115,
            106,
            100,
            105,
            138,
            109
        })]
        private string buildThreadName(string aUsage)
        {
            // Builds names such as X3_CConnDeamon_flow_123456789. getSimpleName is taken from the
            // runtime class, so a subclass puts its own name there.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.append("X3_");
            stringBuilder.append(Object.instancehelper_getClass(this).getSimpleName());
            stringBuilder.append('_');
            // A null usage drops both that segment and its underscore, which gives
            // X3_CConnDeamon_123456789.
            if (aUsage != null)
            {
                stringBuilder.append(aUsage);
                stringBuilder.append('_');
            }
            // The nanoTime suffix keeps apart the names of daemons created with the same class and
            // usage.
            stringBuilder.append(java.lang.System.nanoTime());
            return stringBuilder.toString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            118,
            130,
            233,
            9,
            207,
            200,
            200,
            204,
            200,
            232,
            84,
            232,
            81,
            104,
            142,
            104,
            104,
            136,
            111,
            109,
            104,
            115,
            111,
            141,
            110
        })]
        public CConnDeamon(ITracer aTracer, int aModeOfConn, string aUsage)
        {
            pOpened = false;
            // Barrier after the write of the volatile opened flag, the same pairing that setOpened
            // uses.
            System.Threading.Thread.MemoryBarrier();
            pContinue = true;
            pServerSocket = null;
            pConnexions = new Vector();
            pAcceptListner = null;
            pLock = false;
            pNbStartServer = 0;
            // The thread is marked as a daemon before it is ever started, so a running accept loop
            // does not keep the JVM alive on its own.
            setDaemon(true);
            setName(buildThreadName(aUsage));
            pTracer = aTracer;
            pModeOfConn = aModeOfConn;
            pUsage = aUsage;
            // The buffer taken with popTraceBuffer is handed back with pushTraceBuffer after
            // tracing. Every trace block below follows the same pattern.
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendConstructorName();
                cTraceBuffer.appendDescr("ModOfConn", pModeOfConn);
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            // Registration happens at construction, so a daemon is visible to the MBean server
            // even if startServer is never called or fails.
            CMBeanLoader.getMBeanServer().addMBean(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(321)]
        protected internal virtual int getNbConns()
        {
            return pConnexions.size();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [LineNumberTable(new byte[]
        {
            159,
            18,
            161,
            67,
            104,
            132,
            136
        })]
        private void setContinue(bool aContinue)
        {
            // Stopping also locks. A socket whose accept was already in progress when the flag was
            // cleared is then closed by run instead of being handled, because run checks the flag
            // only at the top of each pass.
            pContinue = aContinue;
            if (!aContinue)
            {
                pLock = true;
            }
        }
        [LineNumberTable(418)]
        internal virtual IConnServerFactory getConnServerFactory()
        {
            return pConnServerfactory;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [LineNumberTable(299)]
        private bool getContinue()
        {
            return pContinue;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [LineNumberTable(385)]
        private bool isLocked()
        {
            return pLock;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(410)]
        internal virtual bool hasConnServerFactory()
        {
            // Goes through getConnServerFactory rather than reading the field, so a subclass
            // override of the getter also changes this test.
            return getConnServerFactory() != null;
        }
        [LineNumberTable(354)]
        public virtual bool isRealNodesConn()
        {
            // Exact comparison with KIND_REAL_NODES_CONN. The same style is used by
            // isSimuNodesConn (4), isSimuActionsConn (8) and isFlowConn (1).
            return pModeOfConn == 2;
        }
        [LineNumberTable(359)]
        public virtual bool isSimuNodesConn()
        {
            return pModeOfConn == 4;
        }
        [LineNumberTable(364)]
        public virtual bool isSimuActionsConn()
        {
            return pModeOfConn == 8;
        }
        [LineNumberTable(334)]
        public virtual bool hasAcceptListner()
        {
            return pAcceptListner != null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            93,
            162,
            173,
            143,
            109,
            109,
            120,
            111,
            175
        })]
        public virtual void addConnInList(CConnServer aConn)
        {
            // run calls this after each handler has been handed off. The trace reports the new
            // list size.
            pConnexions.addElement(aConn);
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("addConnInList");
                cTraceBuffer.appendDescr("NbConnexions", pConnexions.size());
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            87,
            98,
            254,
            71,
            227,
            59,
            162,
            211,
            200
        })]
        public virtual void close()
        {
            try
            {
                // close is called from run once the loop ends. An IOException from the socket is
                // only traced, and the field is cleared in either case.
                pServerSocket.close();
            }
            catch (IOException ex)
            {
                pTracer.trace(this, ".close", ex);
            }
            pServerSocket = null;
        }
        [LineNumberTable(new byte[]
        {
            159,
            14,
            97,
            67,
            111
        })]
        private void setOpened(bool aOpened)
        {
            // Barrier after the volatile write, matching the constructor.
            pOpened = aOpened;
            System.Threading.Thread.MemoryBarrier();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(581)]
        public virtual string toStringDescr()
        {
            // The builder is presized with getLengthOfDescr, which is 256 characters, to hold the
            // four entries of addDescrInSB.
            return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
        }
        [LineNumberTable(313)]
        public virtual int getLengthOfDescr()
        {
            return 256;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            104,
            130,
            114,
            114,
            127,
            7,
            114
        })]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "ModOfConn", pModeOfConn);
            CStringFacilities.addInStringDescr(aSB, "isAlive", isAlive());
            // A daemon that is not bound yet, or is already closed, prints the literal text null
            // here instead of a socket description.
            CStringFacilities.addInStringDescr(aSB, "ServerSocket", (this.pServerSocket == null) ? "null" : this.pServerSocket.toString());
            CStringFacilities.addInStringDescr(aSB, "NbConns", this.getNbConns());
            return aSB;
        }
        [LineNumberTable(88)]
        [JmxGenerate]
        public virtual int getNbStartServer()
        {
            return pNbStartServer;
        }
        // Shorter constructor that defaults the mode to KIND_FLOW_CONN (1).
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            106,
            66,
            108
        })]
        public CConnDeamon(ITracer aTracer, string aUsage) : this(aTracer, 1, aUsage)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            100,
            66,
            115,
            115,
            127,
            17,
            115
        })]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Writes the same four entries as addDescrInSB, under the same labels, into a trace
            // buffer instead of a StringBuilder.
            aTB.appendDescr("ModOfConn", pModeOfConn);
            aTB.appendDescr("isAlive", isAlive());
            aTB.appendDescr("ServerSocket", new string[]
            {
                (pServerSocket == null) ? "null" : pServerSocket.toString()
            });
            aTB.appendDescr("NbConns", getNbConns());
            return aTB;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            97,
            66,
            143,
            109,
            109,
            124,
            111,
            173,
            104
        })]
        public virtual void addAcceptListner(IAcceptListner aAcceptListner)
        {
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("addAcceptListner");
                cTraceBuffer.appendDescr("aAcceptListner", new string[]
                {
                    Object.instancehelper_toString(aAcceptListner)
                });
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            // Only one listener is kept, and a later call replaces the earlier one. run reads the
            // field for each accepted socket, so the change affects sockets accepted from then on.
            pAcceptListner = aAcceptListner;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            81,
            130,
            175,
            143,
            211,
            109,
            137,
            109,
            233,
            69,
            143,
            243,
            69,
            168,
            105,
            255,
            0,
            71,
            227,
            59,
            162,
            243,
            69,
            143,
            179
        })]
        public virtual void end()
        {
            // Handlers are ended before the loop is stopped. Handlers are still created while this
            // runs, because the lock is set only afterwards by setContinue(false).
            if (this.pConnexions.size() > 0)
            {
                if (pTracer.traceLevelFilter(1))
                {
                    pTracer.trace(this, 1, ".end\tclose connections");
                }
                Enumeration enumeration = this.pConnexions.elements();
                while (enumeration.hasMoreElements())
                {
                    CConnServer cConnServer = (CConnServer)enumeration.nextElement();
                    cConnServer.end();
                }
            }
            if (pTracer.traceLevelFilter(1))
            {
                pTracer.trace(this, 1, ".end\tclose deamon.");
            }
            // Clears the continue flag and also locks, so that the accept loop exits at its next
            // check.
            setContinue(false);
            try
            {
                // When idle, accept times out every 500 ms and the loop rechecks the flag, so the
                // thread normally finishes well within the 5000 ms join. If it is still alive
                // after that, end returns anyway.
                if (isAlive())
                {
                    join(5000L);
                }
            }
            catch (InterruptedException ex)
            {
                pTracer.trace(this, ".end", ex);
            }
            if (pTracer.traceLevelFilter(1))
            {
                pTracer.trace(this, 1, ".end\tdeamon closed.");
            }
        }
        [LineNumberTable(294)]
        public virtual int getModeOfConn()
        {
            return pModeOfConn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(304)]
        public virtual CConnServer getFirstConnInList()
        {
            // Vector.firstElement throws NoSuchElementException on an empty list, and hasConn
            // reports whether there is an element to return.
            return (CConnServer)this.pConnexions.firstElement();
        }
        [LineNumberTable(329)]
        protected internal virtual ITracer getTracer()
        {
            return pTracer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(339)]
        public virtual bool hasConn()
        {
            return pConnexions.size() > 0;
        }
        [LineNumberTable(344)]
        public virtual bool isFlowConn()
        {
            return pModeOfConn == 1;
        }
        [LineNumberTable(349)]
        public virtual bool isOpened()
        {
            return pOpened;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [LineNumberTable(new byte[]
        {
            159,
            50,
            162,
            104
        })]
        public virtual void @lock()
        {
            // Only the flag is set here. The thread keeps accepting sockets and closes them until
            // unlock is called.
            pLock = true;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [LineNumberTable(new byte[]
        {
            159,
            48,
            130,
            104
        })]
        public virtual void unlock()
        {
            pLock = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            45,
            130,
            142,
            143,
            109,
            109,
            120,
            111,
            175
        })]
        internal virtual void removeConnInList(CConnServer aConn)
        {
            // Vector.removeElement removes the first equal element and leaves the list unchanged
            // if the handler is absent. The trace shows the resulting size.
            pConnexions.removeElement(aConn);
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("removeConnInList");
                cTraceBuffer.appendDescr("NbConnexions", pConnexions.size());
                pTracer.trace(this, 1, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
        }
        [LineNumberTable(new byte[]
        {
            159,
            36,
            130,
            104
        })]
        public virtual void setConnServerFactory(IConnServerFactory aConnServerFactory)
        {
            // Takes effect on the next accepted socket, because run checks hasConnServerFactory on
            // each pass.
            pConnServerfactory = aConnServerFactory;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            33,
            130,
            204,
            109,
            172,
            146,
            109,
            109,
            109,
            124,
            127,
            2,
            111,
            205,
            105,
            122,
            105,
            127,
            0,
            105,
            124,
            105,
            156,
            218,
            137,
            175,
            167,
            255,
            14,
            77,
            230,
            54,
            131,
            138,
            244,
            70,
            230,
            61,
            131,
            116,
            134,
            103
        })]
        public override void run()
        {
            while (true)
            {
                // The flag is read under the instance lock at the start of each pass. Only end
                // clears it.
                if (!getContinue())
                {
                    break;
                }
                try
                {
                    // Blocks for at most the 500 ms timeout set in startServer. When the timeout
                    // passes, accept throws SocketTimeoutException, an InterruptedIOException,
                    // which is handled below.
                    Socket socket = this.pServerSocket.accept();
                    // The socket is accepted even when the daemon is locked, but then no handler
                    // is built, nothing is added to the connection list and the socket is closed.
                    if (!isLocked())
                    {
                        if (this.pTracer.traceLevelFilter(1))
                        {
                            CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                            cTraceBuffer.appendMethodName("run");
                            cTraceBuffer.append("Accept Socket");
                            cTraceBuffer.appendDescr("Socket", new string[]
                            {
                                socket.ToString()
                            });
                            cTraceBuffer.appendDescr("InetAddresst", new string[]
                            {
                                socket.getInetAddress().ToString()
                            });
                            this.pTracer.trace(this, 1, cTraceBuffer);
                            this.pTracer.pushTraceBuffer(cTraceBuffer);
                        }
                        CConnServer cConnServer;
                        // A factory, when present, overrides the mode entirely.
                        if (this.hasConnServerFactory())
                        {
                            cConnServer = this.getConnServerFactory().newConnServer(this.pTracer, socket, this);
                        }
                        else
                        {
                            // Mode 2 gives CConnServerProxyNode, 4 gives CConnServerSimuNode and 8
                            // gives CConnServerProxyFlow. Any other value, including 1, gives
                            // CConnServerFlow.
                            if (this.isRealNodesConn())
                            {
                                cConnServer = new CConnServerProxyNode(this.pTracer, socket, this, this.pUsage);
                            }
                            else
                            {
                                if (this.isSimuNodesConn())
                                {
                                    cConnServer = new CConnServerSimuNode(this.pTracer, socket, this, this.pUsage);
                                }
                                else
                                {
                                    if (this.isSimuActionsConn())
                                    {
                                        cConnServer = new CConnServerProxyFlow(this.pTracer, socket, this, this.pUsage);
                                    }
                                    else
                                    {
                                        cConnServer = new CConnServerFlow(this.pTracer, socket, this, this.pUsage);
                                    }
                                }
                            }
                        }
                        // When a listener is present, startConn is not called here, and the
                        // handler is passed to the listener as it was built.
                        if (this.hasAcceptListner())
                        {
                            this.pAcceptListner.listenAcceptConn(cConnServer);
                        }
                        else
                        {
                            cConnServer.startConn();
                        }
                        // The handler is listed only after the hand-off, so the list also contains
                        // handlers that a listener has not started.
                        this.addConnInList(cConnServer);
                    }
                    else
                    {
                        socket.close();
                    }
                }
                catch (IOException ex)
                {
                    // Accept timeouts arrive here every 500 ms while the socket is idle and are
                    // ignored silently. Other I/O errors are traced, and the loop goes on.
                    if (!(ex is InterruptedIOException))
                    {
                        this.pTracer.trace(this, ".run", ex);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any other exception, for example one thrown while building a handler, is
                    // traced, and the loop goes on. Only the continue flag ends the loop.
                    this.pTracer.trace(this, ".run", ex);
                }
            }
            // Runs only after the flag is cleared. If startServer failed to bind, the thread was
            // never started and this point is not reached.
            this.close();
        }
        [LineNumberTable(new byte[]
        {
            159,
            15,
            66,
            104
        })]
        public virtual void setModeOfConn(int aKind)
        {
            // run reads the mode for each accepted socket, so a change applies to connections
            // accepted from then on. Handlers that already exist keep their type.
            pModeOfConn = aKind;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            12,
            162,
            143,
            109,
            109,
            109,
            110,
            111,
            237,
            70,
            141,
            145,
            168,
            135,
            136,
            255,
            8,
            73,
            227,
            58,
            130,
            136,
            238,
            69,
            143,
            109,
            109,
            109,
            111,
            173
        })]
        public virtual void startServer(int aPort)
        {
            if (this.pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("startServer");
                cTraceBuffer.append(" BeginStep");
                cTraceBuffer.appendDescr("Port", aPort);
                this.pTracer.trace(this, 1, cTraceBuffer);
                this.pTracer.pushTraceBuffer(cTraceBuffer);
            }
            try
            {
                // ServerSocket(port) binds on all local addresses. A port that is already in use
                // raises an IOException, which the catch below handles.
                this.pServerSocket = new ServerSocket(aPort);
                // The 500 ms timeout lets run wake up regularly to see a cleared continue flag
                // while no client connects.
                this.pServerSocket.setSoTimeout(500);
                // Priority 4 is one step below the Java NORM_PRIORITY of 5.
                this.setPriority(4);
                // The thread starts only after the socket is bound and the timeout is set, because
                // run calls accept on pServerSocket straight away. The opened flag is raised only
                // after start returns.
                this.start();
                this.setOpened(true);
                // After a successful start, the full description is traced at level 9.
                this.pTracer.trace(this, 9, this.toStringDescr());
            }
            catch (IOException ex)
            {
                // On failure the socket is cleared, the thread is not started and the opened flag
                // keeps its value. Callers can check isOpened.
                this.pServerSocket = null;
                this.pTracer.trace(this, ex);
            }
            if (this.pTracer.traceLevelFilter(1))
            {
                CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("startServer");
                cTraceBuffer.append(" EndStep");
                this.pTracer.trace(this, 1, cTraceBuffer);
                this.pTracer.pushTraceBuffer(cTraceBuffer);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(572)]
        public override string toString()
        {
            // Same text as toStringDescr: mode, liveness, socket and number of connections.
            return this.toStringDescr();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(587)]
        public virtual String getIdObservable()
        {
            // The identifier combines the runtime simple class name with the thread id from getId,
            // for example CConnDeamon_42.
            return new StringBuilder().append(Object.instancehelper_getClass(this).getSimpleName()).append('_').append(getId()).toString();
        }
    }
}
