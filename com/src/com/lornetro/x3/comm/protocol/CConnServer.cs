/*
 * Server-side connection that fans out what arrives on its socket and sends back what its
 * listeners give it. A segment read by the base connection reaches dispatchSegment, which passes
 * it to the segment listener list and then reports it to the optional tracker as outgoing.
 * Segments handed to listenSegment by other parties are reported to the tracker as incoming and
 * written to this socket. Errors pass through dispatchException to the exception listener list,
 * where this connection is listed first and only traces them. releaseRefs drops both lists and the
 * tracker, and close removes the connection from the daemon that created it.
 */
namespace com.lornetro.x3.comm.protocol
{
    /// <summary>
    /// Server side of a connection: it passes received segments to segment listeners and errors to
    /// exception listeners, and it registers itself first in both lists.
    /// </summary>
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.lornetro.x3.comm.protocol.ISegmentListner", 
        "com.lornetro.x3.comm.protocol.IExceptionListner"}
    )]
    public abstract class CConnServer : global::com.lornetro.x3.comm.protocol.CConnection
        , global::com.lornetro.x3.comm.protocol.ISegmentListner
        , global::com.lornetro.x3.comm.protocol.IListner
        , global::com.lornetro.x3.comm.protocol.IExceptionListner
    {//com.lornetro.x3.comm.protocol.CConnServer

        // Exception listener list. It is null before the constructor builds it and again after
        // releaseRefs, which is why every push and remove method checks it first.
        private global::com.lornetro.x3.comm.protocol.CListnersOfException pExceptionListners;
        // Segment listener list. It is built with this connection as its owner, and this
        // connection is also registered in it as the first listener.
        private global::com.lornetro.x3.comm.protocol.CListnersOfSegment pSegmentListners;
        // Optional single tracker. It gets doMessageIn when listenSegment writes a segment out and
        // doMessageOut after dispatchSegment has handed a received segment to the listeners.
        private global::com.lornetro.x3.comm.protocol.ISegmentTracker pSegmentTracker;
        // Daemon that owns this connection; close removes the connection from its list.
        private readonly global::com.lornetro.x3.comm.protocol.CConnDeamon pServer;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"}
        )]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 66, 130, 105
        })]
        public virtual void startServer()
        {
            // Only starts the inherited connection. Both listener lists already exist from the
            // constructor, so segments and errors that arrive right after startup have listeners
            // to reach.
            startConn();
        }

        // Quietly does nothing once releaseRefs has cleared the lists, so late registrations are
        // dropped.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 77, 98, 105, 143
        })]
        public virtual void pushSegmentListner(global::com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
        {
            // The same guard makes the deprecated addSegmentListner a no-op after release.
            if (pSegmentListners != null)
            {
                pSegmentListners.addListner(aSegmentListner);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 80, 162, 105, 143
        })]
        public virtual void pushExceptionListner(global::com.lornetro.x3.comm.protocol.IExceptionListner aExceptionListner)
        {
            if (pExceptionListners != null)
            {
                pExceptionListners.addListner(aExceptionListner);
            }
        }

        // Registers itself in both lists straight after creating them, so it is always the first
        // listener in each.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 133, 98, 238, 49, 232, 80, 137, 110, 136,
            109, 106
        })]
        protected internal CConnServer(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.protocol.ESegmentKind aKindOfReadSeg, global::java.net.Socket aSocket, global::com.lornetro.x3.comm.protocol.CConnDeamon aDeamon, string aConnectionUsage)
            : base(aTracer, aKindOfReadSeg, aSocket, aConnectionUsage)
        {
            // The tracker stays off until addSegmentTracker sets one.
            pSegmentTracker = null;
            pServer = aDeamon;
            // The list must be created before pushSegmentListner is called, because that method
            // drops registrations while the field is null. If these two lines were swapped, this
            // connection would never be registered.
            pSegmentListners = new global::com.lornetro.x3.comm.protocol.CListnersOfSegment(aTracer, this);
            pushSegmentListner(this);
            // The same order rule holds for the exception list and pushExceptionListner.
            pExceptionListners = new global::com.lornetro.x3.comm.protocol.CListnersOfException(aTracer);
            pushExceptionListner(this);
        }

        // Only exception listeners are added to the description; segment listeners and the tracker
        // are left out.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 129, 130, 169, 105, 142
        })]
        public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
        {
            // The base description is written first and the exception listeners are appended to
            // the same builder. The builder that was passed in is returned, so calls can be
            // chained.
            base.addDescrInSB(aSB);
            // After releaseRefs only the base part is described.
            if (pExceptionListners != null)
            {
                pExceptionListners.addDescrInSB(aSB);
            }
            return aSB;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 125, 130, 137, 105, 142
        })]
        public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
        {
            // Mirrors addDescrInSB for trace buffers and applies the same null check.
            base.addDescrInTB(aTB);
            if (pExceptionListners != null)
            {
                pExceptionListners.addDescrInTB(aTB);
            }
            return aTB;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 121, 130, 106
        })]
        [global::System.Obsolete]
        [global::java.lang.DeprecatedAttribute]
        public virtual void addExceptionListner(global::com.lornetro.x3.comm.protocol.IExceptionListner aExceptionListner)
        {
            // Deprecated alias that keeps the null-guarded behaviour of pushExceptionListner.
            pushExceptionListner(aExceptionListner);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 118, 66, 106
        })]
        [global::System.Obsolete]
        [global::java.lang.DeprecatedAttribute]
        public virtual void addSegmentListner(global::com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
        {
            // Deprecated alias that keeps the null-guarded behaviour of pushSegmentListner.
            pushSegmentListner(aSegmentListner);
        }

        // Only one tracker is kept; a second call replaces the first, and null turns tracking off.
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 116, 66, 104
        })]
        public virtual void addSegmentTracker(global::com.lornetro.x3.comm.protocol.ISegmentTracker aSegmentTracker)
        {
            // Replaces any earlier tracker without notifying it.
            pSegmentTracker = aSegmentTracker;
        }

        // Base close runs before removal from the daemon's list, so the connection is still listed
        // while it closes.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 114, 98, 137, 109, 109, 109, 111, 173, 167,
            141, 137, 109, 109, 109, 111, 143
        })]
        internal override void close()
        {
            if (isTraceCallsOn())
            {
                // Trace buffers are borrowed from the tracer and given back right after the trace
                // call. Every traced block in this class follows that pattern.
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("close");
                tracebuffer.append(" close_begin (CServerConn)");
                pTracer.trace(this, 1, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            base.close();
            pServer.removeConnInList(this);
            if (isTraceCallsOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("close");
                tracebuffer.append(" close_end (CServerConn)");
                pTracer.trace(this, 1, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
        }

        // The listener list is used without a null check, so this throws if it is called after
        // releaseRefs.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 106, 98, 137, 109, 109, 115, 112, 141, 111
        })]
        internal override void dispatchException(global::System.Exception aException)
        {
            // Only the runtime class of the exception is traced here. listenException traces the
            // full exception object.
            if (isTraceDebugOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("dispatchException");
                tracebuffer.appendDescr("Throwable", global::java.lang.Object.instancehelper_getClass(aException));
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            // The whole list receives the error. This connection is listed first, and its own
            // handling only traces the error and returns false.
            pExceptionListners.dispatchException(aException);
        }

        // Listeners get the segment before the tracker records it as outgoing; a listener that
        // throws stops the tracker call.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"}
        )]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 102, 130, 137, 109, 109, 115, 112, 173, 141,
            105, 143
        })]
        internal override void dispatchSegment(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            // Gated on isTraceBufferOn, unlike the other traces in this class, which check the
            // calls or debug switches.
            if (isTraceBufferOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("dispatchSegment");
                // Only the segment number is recorded, not the segment's content.
                tracebuffer.appendDescr("SegmentNum", aSegment.getSegNum());
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            // A listener that throws propagates the exception out of this method, so doMessageOut
            // is not called for that segment.
            pSegmentListners.dispatchSegment(aSegment);
            if (pSegmentTracker != null)
            {
                pSegmentTracker.doMessageOut(aSegment);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 96, 66, 105
        })]
        [global::System.Obsolete]
        [global::java.lang.DeprecatedAttribute]
        protected internal virtual void endWithoutClose()
        {
            // Calls the inherited end directly and does not run this class's close sequence.
            base.end();
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)194)]
        protected internal virtual global::com.lornetro.x3.comm.protocol.CConnDeamon getDeamon()
        {
            // Returns the daemon given to the constructor. The field is readonly, so it is the
            // same object for the whole life of the connection.
            return pServer;
        }

        // Only traces the error and returns false.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 91, 98, 137, 109, 109, 110, 112, 205
        })]
        public virtual bool listenException(global::System.Exception e)
        {
            // On the debug switch the full exception is traced, not only its class.
            if (isTraceDebugOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName("listenException");
                tracebuffer.appendDescr("Throwable", e);
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            // Always false, whatever exception is passed in.
            return false;
        }

        // Listener entry: records the segment as incoming on the tracker, then writes it out on
        // this connection.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.lornetro.x3.comm.util.CCommException"}
        )]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 86, 162, 140, 237, 69, 255, 0, 71, 227,
            59, 130, 147, 188
        })]
        public virtual bool listenSegment(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            // A null segment skips the tracker but is still passed to writeSegment.
            if (aSegment != null && pSegmentTracker != null)
            {
                // The tracker is told before the write. A segment whose write then fails has still
                // been recorded as incoming.
                pSegmentTracker.doMessageIn(aSegment);
            }
            try
            {
                writeSegment(aSegment);
            }
            catch (global::System.Exception aException)
            {
                // Exceptions that do not map to a Java exception are rethrown unchanged; mapped
                // ones are traced and wrapped in a communication exception with code 4.
                global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(aException, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // MapException gives null for exceptions with no Java counterpart, and those are
                // rethrown as they were caught.
                if (ex == null)
                {
                    throw;
                }
                global::java.lang.Exception aJavaException = ex;
                // The mapped exception is traced here because the caller only receives the
                // wrapper. The original is carried along as the wrapper's single message argument.
                pTracer.trace(this, "listenSegment", aJavaException);
                throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_SEND, "listenSegment", new object[]
                {
                    aJavaException
                }
                );
            }
            // The method either returns true or throws, because the catch path never falls through
            // to a return.
            return true;
        }

        // Clearing the lists makes the push and remove methods no-ops; the dispatch methods would
        // then fail.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 74, 98, 167, 104, 104, 104
        })]
        internal override void releaseRefs()
        {
            // The base class releases its references first, and then this class's three fields are
            // cleared.
            base.releaseRefs();
            pSegmentListners = null;
            // Once the tracker is cleared, neither dispatchSegment nor listenSegment calls a
            // tracker again.
            pSegmentTracker = null;
            // After this line pushExceptionListner and removeExceptionListner do nothing, and so
            // do the deprecated add methods that call them.
            pExceptionListners = null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 71, 130, 105, 143
        })]
        public virtual void removeExceptionListner(global::com.lornetro.x3.comm.protocol.IExceptionListner aExceptionListner)
        {
            if (pExceptionListners != null)
            {
                // Removal is guarded like the push methods, so removing a listener after
                // releaseRefs is silently ignored.
                pExceptionListners.removeListner(aExceptionListner);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 68, 66, 105, 143
        })]
        public virtual void removeSegmentListner(global::com.lornetro.x3.comm.protocol.ISegmentListner aSegmentListner)
        {
            // The same guard means this connection can remove itself from the segment list, which
            // undoes the constructor's registration.
            if (pSegmentListners != null)
            {
                pSegmentListners.removeListner(aSegmentListner);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)315)]
        public virtual string whichListnerAmI()
        {
            // Uses the runtime class, so a subclass reports its own name. For example, a proxy
            // connection yields the proxy subclass's name rather than CConnServer.
            return global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this));
        }
    }
}
