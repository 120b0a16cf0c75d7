/*
 * Serves one accepted connection for the echo daemon by tracing every segment it reads.
 * listenSegment hands each segment to traceSegment, which writes three level-9 trace records
 * through one borrowed buffer, and listenException defers to the base class before returning true.
 * The descriptive hooks add nothing, so the traces carry only the method name and the fields
 * appended here.
 */
using java.net;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using System;
using System.Text;

namespace com.lornetro.testers.echo {
	public class CEchoServer : CConnServer {
		internal CEchoServer(ITracer aTracer, ESegmentKind aKindOfReadSeg, Socket aSocket, CConnDeamon aDeamon)
			: base(aTracer, aKindOfReadSeg, aSocket, aDeamon, "SrvEcho") {
			setDontCloseSocket();

			CTraceBuffer loc_tb = null;
			loc_tb = getTracer().popTraceBuffer();
			loc_tb.appendConstructorName();
			addDescrInTB(loc_tb);
			getTracer().trace(this, 9, loc_tb);
			getTracer().pushTraceBuffer(loc_tb);
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			return aTB;
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB) {
			return aSB;
		}

		public override bool listenException(System.Exception e) {
			base.listenException(e);
			return true;
		}

		internal const String LIB_READ = "READ  Segment";
		public override bool listenSegment(CSegment aSegment) {
			traceReadSegment(aSegment);
			return true;
		}

		private void traceReadSegment(CSegment aSegment) {
			traceSegment(LIB_READ, aSegment);
		}

		internal const String LIB_SIZE = "Size";
		internal const String LIB_DUMP = "Dump";
		private void traceSegment(String aAction, CSegment aSegment) {
			CTraceBuffer loc_tb = null;
			loc_tb = getTracer().popTraceBuffer();
			loc_tb.appendMethodName(aAction);
			loc_tb.appendDescr(LIB_SIZE, aSegment.getStreamLength());
			loc_tb.appendDescr(LIB_DUMP, aSegment.dump());
			getTracer().trace(this, 9, loc_tb);
			// Clearing the buffer between records keeps the size and dump from being repeated in
			// the descriptor and content records; the buffer is pushed back only after the third
			// trace.
			loc_tb.delete();

			loc_tb.appendMethodName(aAction);
			loc_tb.appendDescr(aSegment.getClass().getSimpleName(), aSegment.toStringDescr());
			getTracer().trace(this, 9, loc_tb);
			loc_tb.delete();

			loc_tb.appendMethodName(aAction);
			loc_tb.appendDescr("Content", segContent(aSegment));
			getTracer().trace(this, 9, loc_tb);

			getTracer().pushTraceBuffer(loc_tb);
		}

		private String segContent(CSegment aSegment) {
			try {
				return Encoding.UTF8.GetString(aSegment.getStream());
			}
			catch (Exception e) {
				return CException.eMiniInString(e);
			}
		}
	}
}
