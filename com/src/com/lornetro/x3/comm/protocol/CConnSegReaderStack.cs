/*
 * Keeps a stack of segment readers for a connection, with the most recently pushed reader on top.
 * pushKindOfReadSeg builds a new CConnSegReader, giving it either the stack's tracer or the shared
 * null tracer, and pushes it; setKindOfReadSeg empties the stack first, so exactly one reader
 * remains. popKindOfReadSeg never removes the last reader. The typed push and pop wrap the base
 * Stack operations and, when debug tracing is on, trace the reader count after the change together
 * with the reader's description.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Runtime;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol
{
    [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Lcom/lornetro/x3/comm/protocol/CConnSegReader;>;")]
    [Serializable]
    public class CConnSegReaderStack : global::java.util.Stack
    {//com.lornetro.x3.comm.protocol.CConnSegReaderStack

        /// <summary>
        /// Method names and labels written into the push and pop traces.
        /// </summary>
        internal const string LIB_METHO_POP = "pop";
        internal const string LIB_METHO_PUSH = "push";
        internal const string LIB_NB_READER = "nbReader";
        internal const string LIB_REMOVED = " Poped reader:";
        internal const string LIB_ADDED = " Added reader:";
        private const long serialVersionUID = -149027614704466026L;

        /// <summary>
        /// Tracer for the stack's own push and pop traces, and the one handed to readers created
        /// with aTraceThisReader true.
        /// </summary>
        private global::com.lornetro.tracecli.ITracer pTracer;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 134, 162, 105, 104
        })]
        internal CConnSegReaderStack(global::com.lornetro.tracecli.ITracer aTracer)
        {
            pTracer = aTracer;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 118, 98, 138, 104, 131
        })]
        public virtual bool popKindOfReadSeg()
        {
            // Needs at least two readers so the bottom one stays: with 2 it pops down to 1 and
            // returns true; with 1 or 0 the stack is left unchanged and false is returned, which
            // also keeps pop from running on an empty stack.
            if (size() > 1)
            {
                pop();
                return true;
            }
            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 120, 65, 67, 114
        })]
        public virtual global::com.lornetro.x3.comm.protocol.CConnSegReader pushKindOfReadSeg(bool aTraceThisReader, global::com.lornetro.x3.comm.protocol.ESegmentKind aKindOfReadSeg, int aCompleteSize)
        {
            global::com.lornetro.tracecli.ITracer readerTracer;
            // An untraced reader gets CTracerNull's instance instead of pTracer, and that tracer
            // also reaches the factory the reader creates.
            if (!aTraceThisReader)
            {
                readerTracer = global::com.lornetro.tracecli.CTracerNull.getInstance();
            }
            else
            {
                readerTracer = pTracer;
            }
            // Goes through the typed push so the addition is traced like any other push; the new
            // reader is returned.
            return push(new global::com.lornetro.x3.comm.protocol.CConnSegReader(readerTracer, aKindOfReadSeg, aCompleteSize));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 114, 65, 67, 103
        })]
        public virtual global::com.lornetro.x3.comm.protocol.CConnSegReader setKindOfReadSeg(bool aTraceThisReader, global::com.lornetro.x3.comm.protocol.ESegmentKind aKindOfReadSeg, int aCompleteSize)
        {
            // Clearing first leaves the new reader as the only element, unlike pushKindOfReadSeg,
            // which stacks it on top of existing readers.
            this.removeAllElements();
            return pushKindOfReadSeg(aTraceThisReader, aKindOfReadSeg, aCompleteSize);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 126, 130, 142, 142, 109, 109, 115, 109, 105,
            112, 141
        })]
        public virtual global::com.lornetro.x3.comm.protocol.CConnSegReader push(global::com.lornetro.x3.comm.protocol.CConnSegReader aSegmentReader)
        {
            // Stack's push returns its argument, so the cast yields the same reader that was
            // pushed.
            global::com.lornetro.x3.comm.protocol.CConnSegReader CConnSegReader = (global::com.lornetro.x3.comm.protocol.CConnSegReader)base.push(aSegmentReader);
            if (pTracer.isTraceDebugOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_METHO_PUSH);
                // size() is read after the push, so the count includes the new reader; pushing
                // onto an empty stack traces 1.
                tracebuffer.appendDescr(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_NB_READER, size());
                tracebuffer.append(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_ADDED);
                aSegmentReader.addDescrInTB(tracebuffer);
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            return CConnSegReader;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 131, 98, 141, 142, 109, 109, 115, 109, 105,
            112, 141
        })]
        public virtual global::com.lornetro.x3.comm.protocol.CConnSegReader pop()
        {
            // On an empty stack the base pop throws EmptyStackException before any tracing
            // happens.
            global::com.lornetro.x3.comm.protocol.CConnSegReader CConnSegReader = (global::com.lornetro.x3.comm.protocol.CConnSegReader)base.pop();
            if (pTracer.isTraceDebugOn())
            {
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendMethodName(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_METHO_POP);
                // Count after removal; popping the second of two readers traces 1.
                tracebuffer.appendDescr(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_NB_READER, size());
                tracebuffer.append(global::com.lornetro.x3.comm.protocol.CConnSegReaderStack.LIB_REMOVED);
                CConnSegReader.addDescrInTB(tracebuffer);
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
            return CConnSegReader;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(14)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Public)]
        public override object push(object obj)
        {
            // Untyped pushes, including those made through the base Stack type, are sent to the
            // typed push so they are traced too; the cast fails for any object that is not a
            // CConnSegReader.
            return push((global::com.lornetro.x3.comm.protocol.CConnSegReader)obj);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected CConnSegReaderStack(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
