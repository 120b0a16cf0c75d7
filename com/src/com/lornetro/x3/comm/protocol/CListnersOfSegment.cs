/*
 * Holds the segment listeners for one connection and offers each incoming segment to them from the
 * last added back to the first, until one accepts it. When none accepts, it reports the segment to
 * the connection's logical error listener. That report carries a message built in a borrowed trace
 * buffer, describing the segment and, for node segments, its level.
 */
using System;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
namespace com.lornetro.x3.comm.protocol
{
	[Serializable]
	public class CListnersOfSegment : CListners
	{
		internal CListnersOfSegment(ITracer aTracer, CConnection aConnClient) : base(aTracer)
		{
			this.pConnection = aConnClient;
		}

		/// <summary>
		/// The pre-decrement inside the get call steps idx from size - 1 down to 0; with three
		/// listeners it tries indexes 2, 1 and 0, and leaves the loop as soon as one returns true.
		/// </summary>
		internal virtual void dispatchSegment(CSegment aSegment)
		{
			int handled = 0;
			int idx = base.size();
			do
			{
				if (idx <= 0)
				{
					break;
				}
				handled = (((ISegmentListner)this.get(--idx)).listenSegment(aSegment) ? 1 : 0);
			}
			while (handled != 1);
			// handled stays 0 both when no listener returned true and when the list is empty, so an
			// empty list also reports the segment as not processed, but only if the connection has
			// a logical error listener.
			if (handled == 0 && this.pConnection.hasLogicalErrorListner())
			{
				this.pConnection.getLogicalErrorListner().listenLogicalErr(this.pConnection, "dispatchSegment", this.buildMessSegNotProcessed(aSegment));
			}
		}

		public override void clear()
		{
			base.clear();
		}

		/// <summary>
		/// The buffer is taken from the tracer, and its text is read into result before
		/// pushTraceBuffer hands it back; the segment's full description uses the tracer's current
		/// level.
		/// </summary>
		private string buildMessSegNotProcessed(CSegment aSegment)
		{
			bool isSegNode = aSegment.isSegmentNode();
			CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
			ctraceBuffer.appendMethodName("dispatchSegment");
			ctraceBuffer.append(" *** Segment not processed");
			ctraceBuffer.appendDescr("isSegNode", isSegNode);
			// Only node segments are cast to CSegmentNode, to add their level to the message.
			if (isSegNode)
			{
				ctraceBuffer.appendDescr("NodeLevel", new string[]
				{
					((CSegmentNode)aSegment).getNodeLevelInString()
				});
			}
			aSegment.addDescrFullInTB(ctraceBuffer, this.pTracer.getLevel());
			string result = ctraceBuffer.ToString();
			this.pTracer.pushTraceBuffer(ctraceBuffer);
			return result;
		}

		public override string toStringDescr()
		{
			return base.toStringDescr();
		}

		public override int getLengthOfDescr()
		{
			return base.getLengthOfDescr();
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer ctb)
		{
			return base.addDescrInTB(ctb);
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			return base.addDescrInSB(aSB);
		}

		protected CListnersOfSegment(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 3257288011157680951L;

		internal CConnection pConnection;

		internal const string LIB_METHOD_DISPATCH_S = "dispatchSegment";

		internal const string LIB_WARNING_NOT_PORCESSED = " *** Segment not processed";

		internal const string LIB_LEVEL_NODE = "NodeLevel";

		internal const string LIB_IS_SEG_NODE = "isSegNode";

		internal const string LIB_METOD_DISPATCHSEG = "dispatchSegment";
	}
}
