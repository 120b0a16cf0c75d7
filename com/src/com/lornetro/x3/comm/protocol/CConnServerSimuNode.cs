/*
 * Server connection that owns a CPlayer. startConn creates the player with this connection's
 * tracer, setSegmentList passes segment lists to it, and end ends it before the connection itself.
 * Unlike the proxy node, this connection switches its own tracing on.
 */
using java.net;
using java.util;

using ikvm.@internal;
using IKVM.Attributes;

using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
  public class CConnServerSimuNode : CConnServer
  {
    
    
    
    private CPlayer pPlayer;
    
    
    
    [LineNumberTable(new byte[]
    {
      159, 134, 66, 211, 105
    })]
    public CConnServerSimuNode(ITracer aTracer, Socket aSocket, CConnDeamon aServer, string aConnectionUsage) : base(aTracer, ESegmentKind.kf, aSocket, aServer, aConnectionUsage)
    {
      
      setTraceThisConnectionOn();
    }

    [LineNumberTable(new byte[]
    {
      159, 131, 66, 116, 105
    })]
    public override void end()
    {
      if (this.pPlayer != null)
      {
        this.pPlayer.end();
      }
      base.end();
    }
    
    [LineNumberTable(new byte[]
    {
      159, 129, 98, 119
    })]
    [Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;)V")]
    public virtual void setSegmentList(ArrayList aSegmentList)
    {
      // A list passed here before startConn has created the player is dropped.
      if (this.pPlayer != null)
      {
        this.pPlayer.setSegmentList(aSegmentList);
      }
    }

    [LineNumberTable(new byte[]
    {
      159, 127, 98, 137, 109, 109, 111, 173, 151, 105
    })]
    public override void startConn()
    {
      if (isTraceCallsOn())
      {
        CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
        ctraceBuffer.appendMethodName("startConn");
        pTracer.trace(this, 1, ctraceBuffer);
        pTracer.pushTraceBuffer(ctraceBuffer);
      }
      // The player exists before base.startConn runs.
      this.pPlayer = new CPlayer(pTracer);
      base.startConn();
    }
  }
}
