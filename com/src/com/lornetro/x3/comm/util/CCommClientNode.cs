/*
 * Abstract client node built on CCommClientBase that passes its constructor arguments to the base
 * and keeps its connection in the base's single slot, so setConnClientNode and getConnClientNode
 * write and read the same connection.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace com.lornetro.x3.comm.util
{
    public abstract class CCommClientNode : CCommClientBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCommClientNode([In] com.lornetro.tracecli.ITracer aTracer, [In] CCommConfig aCommConfig, [In] evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType) : base(aTracer, aCommConfig, aType)
        {
        }

        /// <summary>
        /// The empty body means a hang-up close on a node does nothing.
        /// </summary>
        public override void closeHangUp()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual evtarix.x3.comm.protocol.client.IConnClient getConnClientNode()
        {
            return getConnClient();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void setConnClientNode([In] evtarix.x3.comm.protocol.client.IConnClientNode aConnClientNode)
        {
            // Calling through base reaches CCommClientBase's own setConnClient, even if a subclass
            // overrides it.
            base.setConnClient(aConnClientNode);
        }
    }
}
