/*
 * Links a server connection to a new client flow connection: startConn opens a CConnClientFlow to
 * the given host and port, then starts the server side. The client is built with the tracer,
 * IConnConfig.NULLCONFIG and the usage string the constructor kept, and it gets this connection as
 * its segment and exception listener before it is opened. After a successful open, the client is
 * pushed as a segment listener of this connection, and base.startConn runs last. If creating or
 * opening the client fails, the connection is closed instead of started.
 */
namespace com.lornetro.x3.comm.protocol
{
    public class CConnServerProxyFlow : com.lornetro.x3.comm.protocol.CConnServer
    {//com.lornetro.x3.comm.protocol.CConnServerProxyFlow

        /// <summary>
        /// Created in startConn; stays null if the client's constructor throws.
        /// </summary>
        private global::com.lornetro.x3.comm.protocol.CConnClientFlow pClientConnFlow;
        /// <summary>
        /// Kept only so the client connection gets the same usage string.
        /// </summary>
        private string pConnectionUsage;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 98, 115, 201, 105
        })]
        internal CConnServerProxyFlow(global::com.lornetro.tracecli.ITracer aTracer, global::java.net.Socket aSocket, global::com.lornetro.x3.comm.protocol.CConnDeamon aServer, string aConnectionUsage)
            : base(aTracer, com.lornetro.x3.comm.protocol.ESegmentKind.kf, aSocket, aServer, aConnectionUsage)
        {
            pConnectionUsage = aConnectionUsage;
            // Tracing is switched off for this connection as soon as the base constructor has run.
            setTraceThisConnectionOff();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 132, 130, 137, 109, 109, 119, 110, 111, 237,
            69, 255, 5, 69, 205, 205, 255, 4, 70, 227,
            60, 130, 179, 141, 140, 109, 109, 124, 127, 17,
            111, 173, 103
        })]
        public virtual void startConn(string aHost, int aPort)
        {
            if (isTraceCallsOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("startConn");
                tracebuffer.appendDescr("Host", new string[]
                {
                    aHost
                }
                );
                tracebuffer.appendDescr("Port", aPort);
                pTracer.trace(this, 1, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            // A failure to create or open the client is traced, closes this connection and ends
            // startup here.
            try
            {
                pClientConnFlow = new global::com.lornetro.x3.comm.protocol.CConnClientFlow(getTracer(), com.lornetro.x3.comm.protocol.IConnConfig.NULLCONFIG, aHost, aPort, pConnectionUsage);
                // Both listeners are registered before open(), so the client already reports to
                // this connection when it opens.
                pClientConnFlow.addSegmentListner(this);
                pClientConnFlow.addExceptionListner(this);
                pClientConnFlow.open();
            }
            catch (global::System.Exception aException)
            {
                // Only exceptions that map to java.lang.Exception are handled; when the mapping
                // yields null, the original exception is rethrown unchanged.
                global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(aException, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                global::java.lang.Exception aJavaException = ex;
                getTracer().trace(this, ".startConn", aJavaException);
                // Returning here skips pushSegmentListner and base.startConn, so the server side
                // never starts after a failed client open.
                close();
                return;
            }
            // Reached only once the client was created and opened.
            pushSegmentListner(pClientConnFlow);
            if (isTraceCallsOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("startConn");
                tracebuffer.appendDescr("ServerConn", new string[]
                {
                    toStringDescr()
                }
                );
                tracebuffer.appendDescr("ClientConn", new string[]
                {
                    pClientConnFlow == null ? "null" : pClientConnFlow.toStringDescr()
                }
                );
                pTracer.trace(this, 1, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            // Runs only once the client is open and each side is registered as a listener of the
            // other.
            base.startConn();
        }
    }
}
