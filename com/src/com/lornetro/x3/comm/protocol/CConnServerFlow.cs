/*
 * A server connection whose constructor only forwards the tracer, socket, daemon and usage string
 * to CConnServer, passing ESegmentKind.kf as the segment kind.
 */
namespace com.lornetro.x3.comm.protocol
{
    public class CConnServerFlow : com.lornetro.x3.comm.protocol.CConnServer
    {//com.lornetro.x3.comm.protocol.CConnServerFlow

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 130, 147
        })]
        internal CConnServerFlow(global::com.lornetro.tracecli.ITracer aTracer, global::java.net.Socket aSocket, global::com.lornetro.x3.comm.protocol.CConnDeamon aServer, string aConnectionUsage)
            : base(aTracer, com.lornetro.x3.comm.protocol.ESegmentKind.kf, aSocket, aServer, aConnectionUsage)
        {
        }
    }
}
