/*
 * Fetches a report result from the print server in chunks. buildBuffer140B writes the report id
 * into the first extension of an extended segment. The reply counter drives reading:
 * getWaitedLength increments it and returns the expected byte count, and readReply dispatches on
 * its value without changing it, so each read must follow a getWaitedLength call. At counter 0 a
 * total length is read into the sequence's X3ImpReply; at counter 1 a data chunk is appended to
 * that reply, followed by a four-byte length for the next chunk, until a zero length completes the
 * request.
 */
namespace com.lornetro.x3.comm.client.printsrv
{
	internal class CX3ImpRequestGETRESULT : CX3ImpRequest
	{
		/// <summary>
		/// The sequence is kept with its concrete type so the X3ImpReply and comm client can be
		/// reached; it is the same object handed to the base.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 132, 130, 237, 50, 136, 232, 78, 136, 104
		})]
		internal CX3ImpRequestGETRESULT(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.client.printsrv.CSequenceX3Imp aSeq, string aReportId) : base(aTracer, (com.lornetro.x3.comm.util.CSequence)aSeq, 23)
		{
			this.pLenResult = 0;
			this.pLenReplyBinary = 0;
			this.pSequenceX3Imp = aSeq;
			this.pReportId = aReportId;
		}

		/// <summary>
		/// Reads the total result length from offset 0. A negative value throws CANT_READ. Zero
		/// completes the request at once, with no data to fetch. A positive value marks it not
		/// complete so the chunk reads follow.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 111, 66, 142, 183, 105, 137, 167, 113, 109,
			109, 125, 124, 112, 173
		})]
		internal virtual int readReply0(byte[] aBuffer)
		{
			this.pLenResult = com.lornetro.util.CBytesFacilities.bytesToInt(aBuffer, 0);
			if (this.pLenResult < 0)
			{
				string message = new java.lang.StringBuilder().append("wrong LenResult=[").append(this.pLenResult).append("]")
					.toString();
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message);
			}
			// The total is recorded on the shared reply before the completion test, so it is also
			// set to 0 when there is no data.
			this.pSequenceX3Imp.getX3ImpReply().setReportLength(this.pLenResult);
			if (this.pLenResult == 0)
			{
				this.setComplete();
			}
			else
			{
				this.setNotComplete();
			}
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("readReply0");
				cTraceBuffer.appendDescr("Result :  X3ImpReply.getReportLength", this.pSequenceX3Imp.getX3ImpReply().getReportLength());
				cTraceBuffer.appendDescr("Status", new string[] { this.statusToString() });
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return this.getStatus();
		}

		/// <summary>
		/// The buffer holds the current chunk followed by the next chunk's length. On the first
		/// call pLenReplyBinary is 0, so nothing is appended and the length is read from offset 0.
		/// Example: a first 4-byte read gives 100; the next read waits for 104 bytes, appends bytes
		/// 0 to 99, and reads the next length at offset 100.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 103, 98, 109, 153, 110, 109, 109, 115, 125,
			112, 237, 69, 147, 105, 169, 104, 167, 110, 109,
			109, 115, 124, 112, 173
		})]
		internal virtual int readReplyA(byte[] aBuffer)
		{
			// Data is appended only when a chunk length was announced by the previous read.
			if (this.pLenReplyBinary > 0)
			{
				this.pSequenceX3Imp.getX3ImpReply().addBinValue(aBuffer, 0, this.pLenReplyBinary);
				if (this.pTracer.isTraceDebugOn())
				{
					com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("readReplyA");
					cTraceBuffer.appendDescr("AddedLength", this.pLenReplyBinary);
					cTraceBuffer.appendDescr("BufferLength", this.pSequenceX3Imp.getX3ImpReply().getValueLength());
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			// pLenReplyBinary is both the number of data bytes just appended and the offset of the
			// next length, so it is overwritten only after the append.
			this.pLenReplyBinary = com.lornetro.util.CBytesFacilities.bytesToInt(aBuffer, this.pLenReplyBinary);
			// Each chunk length must be between 0 and the announced total. It must also stay at or
			// below int.MaxValue - 4, so adding the 4-byte trailer in getWaitedLength cannot
			// overflow.
			if (this.pLenReplyBinary < 0 || this.pLenReplyBinary > this.pLenResult || this.pLenReplyBinary > int.MaxValue - 4)
			{
				string message = new java.lang.StringBuilder().append("wrong LenReplyBinary=[").append(this.pLenReplyBinary).append("]")
					.toString();
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message);
			}
			// A zero length ends the transfer. Otherwise the counter is reinitialised and the
			// request marked not complete, so another chunk is expected.
			if (this.pLenReplyBinary == 0)
			{
				this.setComplete();
			}
			else
			{
				this.reinitNumReply(0);
				this.setNotComplete();
			}
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("readReplyA");
				cTraceBuffer.appendDescr("LenReplyBinary", this.pLenReplyBinary);
				cTraceBuffer.appendDescr("Status", new string[] { this.statusToString() });
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return this.getStatus();
		}

		/// <summary>
		/// Finds a fixed node in the protocol definition for the remote protocol number and builds
		/// an extended segment from it. Extension 0 must be a CNodeExtendProperty2, because the
		/// cast would fail otherwise; it carries the report id. The serialized bytes are traced
		/// under debug.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 162, 114, 157, 142, 142, 141, 169, 142,
			110, 142, 117, 113, 174
		})]
		public override byte[] buildBuffer140B()
		{
			int remoteProtocolNum = this.pSequenceX3Imp.getCommClient().getRemoteProtocolNum();
			com.lornetro.x3.comm.protocol.defs2.CProtocolDefs protoleDefs = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs();
			com.lornetro.x3.comm.protocol.defs2.CProtocolDef protocolDef = protoleDefs.getProtocolDef(remoteProtocolNum);
			com.lornetro.x3.comm.protocol.defs.CDefNode cDefNode = protocolDef.findNode(this.pTracer, 1211392);
			com.lornetro.x3.comm.protocol.CSegmentNodeExtended cSegmentNodeExtended = new com.lornetro.x3.comm.protocol.CSegmentNodeExtended(this.pTracer, cDefNode);
			com.lornetro.x3.comm.protocol.CNodeExtendProperty2 cNodeExtendProperty = (com.lornetro.x3.comm.protocol.CNodeExtendProperty2)cSegmentNodeExtended.getNodeExtend(0);
			cNodeExtendProperty.setProperty2(this.pReportId);
			byte[] stream = cSegmentNodeExtended.getStream();
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer140B");
				cSegmentNodeExtended.addDescrFullInTB(cTraceBuffer, this.pTracer.getLevel());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return stream;
		}

		/// <summary>
		/// Increments the counter before choosing a size. At 0 it waits for one int, the total
		/// length. At 1 it waits for the announced chunk plus its 4-byte next-length, which is 4
		/// bytes on the first chunk read. Other values defer to the base.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 121, 98, 111, 184, 199, 138, 108, 184, 109,
			109
		})]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override int getWaitedLength()
		{
			this.pNumReply++;
			int numReply = this.pNumReply;
			if (numReply == 0)
			{
				return com.lornetro.util.CBytesFacilities.LEN_OF_INT;
			}
			if (numReply == 1)
			{
				return this.pLenReplyBinary + 4;
			}
			return base.getWaitedLength();
		}

		/// <summary>
		/// Uses the counter as left by getWaitedLength: 0 goes to the total-length read, 1 to the
		/// chunk read, and any other value throws CANT_READ.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 116, 98, 136, 184, 139, 139, 108, 187, 109,
			109
		})]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override int readReply(byte[] aBuffer)
		{
			int numReply = this.pNumReply;
			if (numReply == 0)
			{
				return this.readReply0(aBuffer);
			}
			if (numReply == 1)
			{
				return this.readReplyA(aBuffer);
			}
			string message = new java.lang.StringBuilder().append("wrong NumReply=[").append(this.pNumReply).append("]")
				.toString();
			throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message);
		}

		/// <summary>
		/// Total length announced by the first reply; it is the upper bound for every chunk length.
		/// </summary>
		private int pLenResult;

		/// <summary>
		/// Length of the chunk expected next, which is also the offset of the following length
		/// within the buffer.
		/// </summary>
		private int pLenReplyBinary;

		internal com.lornetro.x3.comm.client.printsrv.CSequenceX3Imp pSequenceX3Imp;

		/// <summary>
		/// Report id written into the request's extension property.
		/// </summary>
		private string pReportId;
	}
}
