/*
 * A class loader that delegates to the given parent and keeps a tracer, which it uses to trace its
 * own construction.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using java.lang;

namespace com.lornetro.x3.comm.server.lornetro
{
    public class CLornetroClassLoader : ClassLoader
    {
        internal ITracer pTracer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 137, 66, 106, 136,  144, 109,  104,  112,  175})]
        protected internal CLornetroClassLoader(ITracer aTracer, ClassLoader parent) : base(parent)
        {
            this.pTracer = aTracer;
            // Skips the trace-buffer work unless level-9 tracing passes the filter.
            if (!this.pTracer.traceLevelFilter(9))
                return;
            CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
            traceBuffer.appendConstructorName();
            this.pTracer.trace(this, 9, traceBuffer);
            this.pTracer.pushTraceBuffer(traceBuffer);
        }
    }
}
