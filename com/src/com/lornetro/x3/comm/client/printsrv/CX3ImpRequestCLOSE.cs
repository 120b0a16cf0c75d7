/*
 * Sends a close request and completes without reading any reply data. buildBuffer140B looks up the
 * protocol definition for the remote protocol number reported by the sequence's client, finds a
 * fixed node and serializes a segment built from it, tracing the segment at level 9.
 * getWaitedLength advances the reply counter and marks the request complete as soon as the counter
 * reaches 0; otherwise the base decides. readReply always throws.
 */
namespace com.lornetro.x3.comm.client.printsrv
{
	public class CX3ImpRequestCLOSE : CX3ImpRequest
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 109 })]
		internal CX3ImpRequestCLOSE(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.client.printsrv.CSequenceX3Imp aSeq) : base(aTracer, (com.lornetro.x3.comm.util.CSequence)aSeq, 99)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 132, 98, 146, 157, 174, 168, 144, 110, 174,
			149, 113, 206
		})]
		public override byte[] buildBuffer140B()
		{
			int remoteProtocolNum = this.pSeq.getCommClient().getRemoteProtocolNum();
			com.lornetro.x3.comm.protocol.defs2.CProtocolDefs protoleDefs = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs();
			com.lornetro.x3.comm.protocol.defs2.CProtocolDef protocolDef = protoleDefs.getProtocolDef(remoteProtocolNum);
			// The node is chosen by a fixed code, and no value is set on the segment before it is
			// serialized.
			com.lornetro.x3.comm.protocol.defs.CDefNode cDefNode = protocolDef.findNode(this.pTracer, 1204992);
			com.lornetro.x3.comm.protocol.CSegmentNode cSegmentNode = new com.lornetro.x3.comm.protocol.CSegmentNode(this.pTracer, cDefNode);
			byte[] stream = cSegmentNode.getStream();
			// The trace buffer is taken from the tracer and pushed back after writing, so it can
			// be reused.
			if (this.pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer140B");
				cSegmentNode.addDescrFullInTB(cTraceBuffer, this.pTracer.getLevel());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return stream;
		}

		/// <summary>
		/// The counter is incremented before the test. If it was -1 it becomes 0, the request is
		/// marked complete and -1 is returned instead of a length.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 130, 108, 129, 206 })]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override int getWaitedLength()
		{
			this.pNumReply++;
			if (this.pNumReply == 0)
			{
				this.setComplete();
				return -1;
			}
			return base.getWaitedLength();
		}

		/// <summary>
		/// Any reply read on this request throws CANT_READ, with the current reply counter in the
		/// message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(93)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override int readReply(byte[] aBuffer)
		{
			string message = new java.lang.StringBuilder().append("wrong NumReply=[").append(this.pNumReply).append("]")
				.toString();
			throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message);
		}
	}
}
