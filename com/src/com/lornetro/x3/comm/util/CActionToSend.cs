/*
 * Holds together a comm client, a request and the segment to send. Each new instance adds one to
 * the process-wide count in CActionSentCounter. The tracer queries go through the held client, so
 * they only work until releaseRefs clears the three references.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;

namespace com.lornetro.x3.comm.util
{
    public class CActionToSend : Object
    {
        private ICommClient pCommClient;

        private CCommRequestSeg pCommRequest;

        private CSegment pSegmentToSend;

        [LineNumberTable(new byte[]
        {
            159, 136, 162, 105, 104, 104, 136, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CActionToSend(ICommClient aCommClient, CCommRequestSeg aCommRequest, CSegment aSegmentToSend)
        {
            pCommClient = aCommClient;
            pCommRequest = aCommRequest;
            pSegmentToSend = aSegmentToSend;
            // The count is taken at construction, so every instance created adds one to the shared
            // total.
            CActionSentCounter.addOneAction();
        }

        [LineNumberTable(40)]
        internal virtual ICommClient getCommClient()
        {
            return pCommClient;
        }

        [LineNumberTable(48)]
        internal virtual CCommRequestSeg getCommRequest()
        {
            return pCommRequest;
        }

        [LineNumberTable(56)]
        internal virtual CSegment getSegmentToSend()
        {
            return pSegmentToSend;
        }

        [LineNumberTable(new byte[]
        {
            159, 124, 66, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool isTraceDebugOn()
        {
            var tracer = getTracer();
            // A null tracer is treated as debug tracing being off, not as an error.
            return (object) tracer != null && tracer.isTraceDebugOn();
        }

        [LineNumberTable(new byte[]
        {
            159, 122, 98, 104, 104, 104
        })]
        internal virtual void releaseRefs()
        {
            // Clears all three references; after this, getTracer and isTraceDebugOn throw because
            // pCommClient is null.
            pCommClient = null;
            pCommRequest = null;
            pSegmentToSend = null;
        }

        [LineNumberTable(64)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual ITracer getTracer()
        {
            // Requires pCommClient to be set, meaning it must be called before releaseRefs.
            return pCommClient.getTracer();
        }
    }
}
