/*
 * Adds segment tracing to the base connection server used by the service connections.
 * traceReadSegment and traceWriteSegment share one helper and differ only in the label. The
 * trailing spaces in the read label pad "READ" to the width of "WRITE", so the two labels line up
 * in the trace. A segment is described only when this connection is marked for tracing and level 9
 * is enabled.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.net;

namespace com.lornetro.x3.comm.server
{
	/// <summary>
	/// Base of the server connections of the services: a connection server that traces the
	/// segments it reads and writes.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public abstract class CX3ConnServer : CConnServer, IDescriber, ITraceDescriber
	{
		internal const string LIB_READ = "READ  Segment";

		internal const string LIB_WRITE = "WRITE Segment";

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CX3ConnServer(ITracer aTracer, ESegmentKind aKindOfReadSeg, Socket aSocket, CConnDeamon aDeamon, string aConnectionUsage)
			: base(aTracer, aKindOfReadSeg, aSocket, aDeamon, aConnectionUsage)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceReadSegment(CSegment aSegment)
		{
			traceSegment(LIB_READ, aSegment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceWriteSegment(CSegment aSegment)
		{
			traceSegment(LIB_WRITE, aSegment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceSegment(string aAction, CSegment aSegment)
		{
			// The connection check comes first, so untraced connections never query the tracer's
			// level.
			if (!mustTraceThisConnection() || !pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(aAction);
			aSegment.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}
}
