/*
 * Sends a new-report request carrying a job id and caller parameters, then reads a single two-byte
 * state reply. buildBuffer140B fills a properties node, chosen by the remote protocol number, with
 * "__wJobID=" plus the job id, followed by the caller's parameters. The one reply phase stores the
 * state in the sequence's shared X3ImpReply and completes the request, so no further reads follow.
 */
using System;
using System.Text;
using com.lornetro.x3.comm.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.protocol.defs2;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestNEWREPORT : CX3ImpRequest {

    private const String JOBID = "__wJobID" ;
    private String pJobId ;
    private java.util.ArrayList pParams ;

    internal CSequenceX3Imp pSequenceX3Imp ;

    internal CX3ImpRequestNEWREPORT(ITracer aTracer, CSequenceX3Imp aSeq, String aJobId, java.util.ArrayList aParams)
      : base(aTracer, aSeq, 21) {
      this.pSequenceX3Imp = aSeq;
      this.pJobId = aJobId;
      this.pParams = aParams;
    }

    /// <summary>
    /// Builds the job property as name=value; for job id "J1" it gives "__wJobID=J1".
    /// </summary>
    private String buildJobIdStringedProperty(String aJobId) {
      StringBuilder sbBuffer = new StringBuilder(64);
      sbBuffer.Append(JOBID);
      sbBuffer.Append('=');
      sbBuffer.Append(aJobId);
      return sbBuffer.ToString();
    }

    internal virtual int readReplyA(byte[] aBuffer) {
      int iValue = CBytesFacilities.bytesToShort(aBuffer, 0);
      /* Verifie le resultat :

      	on peut vérifier l'etat du status.
      */
      pSequenceX3Imp.getX3ImpReply().setReportState(iValue);
      // Completes at once, because the single state value is the whole reply.
      setComplete();
      if (pTracer.traceLevelFilter(9)) {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("readReplyA");
        trc.appendDescr("Tesult", iValue);
        trc.appendDescr("Status", new String[] { statusToString() });
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }

      return getStatus();
    }

    public override byte[] buildBuffer140B() {
      int iRemoteVersion = pSequenceX3Imp.getCommClient().getRemoteProtocolNum();
      CDefNode nodeDef = CProtocolDefs.getProtocoleDefs().getProtocolDef(iRemoteVersion).findNode(pTracer,
          1179904);
      CSegmentNodeExtended node = new CSegmentNodeExtended(pTracer, nodeDef);
      CNodeExtendProperties nodeExtend = (CNodeExtendProperties) (object) node.getNodeExtend(0);
      // The job id property goes in before the caller's parameters.
      nodeExtend.addStringedProperty(buildJobIdStringedProperty(pJobId));
      nodeExtend.addStringedProperties(pParams);
      byte[] bMessage = node.getStream();
      if (pTracer.traceLevelFilter(9)) {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("buildBuffer140B");
        node.addDescrFullInTB(trc, pTracer.getLevel());
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }
      return bMessage;
    }

    public override int getWaitedLength() {
      // Only one phase exists. The counter is raised before the switch so that readReply sees the
      // same value and reads the two-byte state.
      pNumReply += 1;
      switch (pNumReply) {
        case 0:
          return 2;
      }
      return base.getWaitedLength();
    }

    public override int readReply(byte[] aBuffer) {
      switch (pNumReply) {
        case 0:
          return readReplyA(aBuffer);
      }
      // Any later phase value raises CANT_READ.
      throw new CCommException(CCommException.CANT_READ, "wrong NumReply=[" + pNumReply + "]");
    }
  }
}
