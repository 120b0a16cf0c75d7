/*
 * Subclass of CSegmentNodeExtended that forwards its tracer and node definition to the base
 * constructor and overrides addStreamExtends to return 0 without reading the stream, offset,
 * length or protocol version.
 */
using System.Runtime.CompilerServices;

using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;

using IKVM.Attributes;

namespace evtarix.x3.comm.protocol{
	public class SegmentNodeExtended:CSegmentNodeExtended{
		[LineNumberTable(new byte[]
			{
				159, 137, 162, 107
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SegmentNodeExtended(ITracer aTracer, CDefNode aDefNode):base(aTracer, aDefNode){
		}
		
		[Throws("com.lornetro.x3.comm.util.CCommException")]
		[LineNumberTable(35)]
		protected internal override int addStreamExtends(byte[] stream, int offset, int len, int protocolVersion){
			return 0;
		}
	}
}
