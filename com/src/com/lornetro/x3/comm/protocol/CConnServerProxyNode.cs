/*
 * Bridges an accepted socket connection to an outgoing client connection. startConn opens a
 * CConnClientNode to the given host and port, makes this server a segment and exception listener
 * of that node, and registers the node through pushSegmentListner before starting the server side,
 * so each side is wired to the other. listenSegment inspects binary segment number 1, and when
 * that segment carries a value other than -1 it switches the client node's read kind. Both end and
 * the failure path of startConn shut the client node down together with this connection.
 */
using System;

using java.net;

using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

using com.lornetro.util;
using com.lornetro.x3.comm.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{

  public class CConnServerProxyNode : CConnServer
  {
    
    
    
    /// <summary>
    /// Outgoing side of the bridge. It is null until startConn creates it, and stays null if its
    /// construction throws.
    /// </summary>
    private CConnClientNode pClientConnNode;
    
    [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
    private string pConnectionUsage;
    
    
    
    
    
    [LineNumberTable(new byte[]
    {
      159, 133, 98, 115, 169, 105
    })]
    public CConnServerProxyNode(ITracer aTracer, Socket aSocket, CConnDeamon aServer, string aConnectionUsage) : base(aTracer, ESegmentKind.kf, aSocket, aServer, aConnectionUsage)
    {
      
      // Kept so that the client node opened in startConn gets the same usage string as this server
      // connection.
      this.pConnectionUsage = aConnectionUsage;
      setTraceThisConnectionOff();
    }

    [LineNumberTable(new byte[]
    {
      159, 130, 162, 108, 105
    })]
    public override void end()
    {
      // The null check covers an end before startConn, or after a failed client construction.
      if (pClientConnNode != null)
      {
        pClientConnNode.end();
      }
      base.end();
    }


    [LineNumberTable(60)]
    public virtual CConnClientNode getClientConnNode()
    {
      return pClientConnNode;
    }


    [LineNumberTable(new byte[]
    {
      159, 125, 98, 140, 140, 109, 109, 109, 115, 115, 
      112, 141, 142, 109, 137, 109, 109, 110, 112, 141, 
      101, 210
    })]
    [Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
    public override bool listenSegment(CSegment aSegment)
    {
      // Only binary segments are examined here; every segment, binary or not, still reaches
      // base.listenSegment at the end.
      if (aSegment.isSegmentBinary())
      {
        if (isTraceDebugOn())
        {
          CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
          ctraceBuffer.appendMethodName("dispatchSegment");
          ctraceBuffer.append("BinarySegment");
          ctraceBuffer.appendDescr("SegmentNum", aSegment.getSegNum());
          ctraceBuffer.appendDescr("StreamLengt", aSegment.getStreamLength());
          pTracer.trace(this, 9, ctraceBuffer);
          pTracer.pushTraceBuffer(ctraceBuffer);
        }
        if (aSegment.getSegNum() == 1L)
        {
          // The stream of segment 1 is read as an int by CBytesFacilities.bytesToInt.
          int pid = CBytesFacilities.bytesToInt(aSegment.getStream());
          if (isTraceDebugOn())
          {
            CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
            ctraceBuffer.appendMethodName("dispatchSegment");
            ctraceBuffer.appendDescr("Pid", pid);
            pTracer.trace(this, 9, ctraceBuffer);
            pTracer.pushTraceBuffer(ctraceBuffer);
          }
          // Any value except -1 switches the client node from the ke kind with 4, set in
          // startConn, to ki with 0. This needs startConn to have created the client node
          // beforehand.
          if (pid != -1)
          {
            pClientConnNode.setKindOfReadSeg(ESegmentKind.ki, 0);
          }
        }
      }
      return base.listenSegment(aSegment);
    }

    [LineNumberTable(new byte[]
    {
      159, 115, 162, 137, 109, 109, 119, 110, 111, 237, 
      71, 223, 6, 205, 205, 210, 255, 4, 70, 227, 
      60, 130, 179, 141, 140, 109, 109, 124, 127, 17, 
      111, 173, 103
    })]
    public virtual void startConn(string aHost, int aPort)
    {
      if (isTraceCallsOn())
      {
        CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
        ctraceBuffer.appendMethodName("startConn");
        ctraceBuffer.appendDescr("Host", new string[] { aHost });
        ctraceBuffer.appendDescr("Port", aPort);
        pTracer.trace(this, 1, ctraceBuffer);
        pTracer.pushTraceBuffer(ctraceBuffer);
      }
      try
      {
        
        // The client node is built with IConnConfig.NULLCONFIG and this connection's usage. Both
        // listeners and the read kind are in place before open is called.
        this.pClientConnNode = new CConnClientNode(getTracer(), IConnConfig.NULLCONFIG, aHost, aPort, true, this.pConnectionUsage);
        this.pClientConnNode.addSegmentListner(this);
        this.pClientConnNode.addExceptionListner(this);
        this.pClientConnNode.setKindOfReadSeg(ESegmentKind.ke, 4);
        this.pClientConnNode.open();
      }
      catch (global::System.Exception ex)
      {
        // Java exceptions are traced and end and close this connection here; anything that does
        // not map to one is rethrown.
        global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (mapped == null)
        {
          throw;
        }
        // The exception is traced. Then end also ends the client node if it was already assigned,
        // and close releases this connection. base.startConn is never reached on this path.
        getTracer().trace(this, ".startConn", mapped);
        end();
        close();
        return;
      }
      // Runs only when the client node was created and opened.
      pushSegmentListner(pClientConnNode);
      if (isTraceCallsOn())
      {
        CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
        ctraceBuffer.appendMethodName("startConn");
        ctraceBuffer.appendDescr("ServerConn", new string[] { toStringDescr() });
        ctraceBuffer.appendDescr("ClientConn", new string[] { (pClientConnNode == null) ? "null" : pClientConnNode.toStringDescr() });
        pTracer.trace(this, 1, ctraceBuffer);
        pTracer.pushTraceBuffer(ctraceBuffer);
      }
      // The server side starts last, after the client node is open and registered.
      base.startConn();
    }
  }
}
