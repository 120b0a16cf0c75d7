/*
 * Asks the print server for a report's state and reads the answer in three fixed phases.
 * buildBuffer140B puts the report id into a protocol node chosen by the remote protocol number.
 * getWaitedLength tells the reader how many bytes to fetch next, and readReply hands those bytes
 * to the matching phase method; both are keyed on pNumReply. The phases read a two-byte state,
 * then a four-byte length, then that many bytes of text, and all three store into the sequence's
 * shared X3ImpReply.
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
  internal class CX3ImpRequestGETSTATE : CX3ImpRequest {

    /// <summary>
    /// Text length announced by readReplyA; getWaitedLength uses it to size the third read, and
    /// zero or less there yields -1.
    /// </summary>
    internal int pLenReplyProperty = 0 ;

    internal CSequenceX3Imp pSequenceX3Imp ;

    private String pReportId ;

    internal CX3ImpRequestGETSTATE(ITracer aTracer, CSequenceX3Imp aSeq, String aReportId)
      : base(aTracer, aSeq, 22) {
      this.pSequenceX3Imp = aSeq;
      this.pReportId = aReportId;
    }

    /// <summary>
    /// Phase one reads a two-byte value at offset 0 as the report state, and leaves the request
    /// open for the length phase.
    /// </summary>
    internal virtual int readReply0(byte[] aBuffer) {
      int iValue = CBytesFacilities.bytesToShort(aBuffer, 0);
      /* Verifie le resultat :

      	on peut vérifier l'etat du status.
      */
      pSequenceX3Imp.getX3ImpReply().setReportState(iValue);
      setNotComplete();
      if (pTracer.traceLevelFilter(9))
      {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("readReply0");
        trc.appendDescr("Result :  X3ImpReply.getReportState", pSequenceX3Imp.getX3ImpReply().getReportState());
        trc.appendDescr("Status", new String[] { statusToString() });
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }
      return getStatus();
    }

    /// <summary>
    /// Phase two reads a four-byte length at offset 0. Zero means no text follows, so the request
    /// completes here; otherwise readReplyB is still needed.
    /// </summary>
    internal virtual int readReplyA(byte[] aBuffer) {
      pLenReplyProperty = CBytesFacilities.bytesToInt(aBuffer, 0);
      if (pLenReplyProperty == 0) {
        setComplete();
      }
      else {
        setNotComplete();
      }
      if (pTracer.traceLevelFilter(9)) {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("readReplyA");
        trc.appendDescr("LenReplyPropertie", pLenReplyProperty);
        trc.appendDescr("Status", new String[] { statusToString() });
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }
      return getStatus();
    }

    /// <summary>
    /// Phase three drops trailing zero bytes, decodes the rest as UTF-8 and stores it with each " -
    /// " turned into a line break. For "A - B" followed by two zero bytes, the length goes from 7
    /// to 5 and the stored value is "A", a newline, then "B".
    /// </summary>
    internal virtual int readReplyB(byte[] aBuffer) {
      int iLength = aBuffer.Length;
      if (iLength > 0) {
        while (true) {
          // Stops at the first non-zero byte from the end, or at length zero, so an all-zero
          // buffer gives an empty message.
          if ((iLength <= 0) || (aBuffer[(iLength - 1)] != 0)) break;
          iLength -= 1;
        }
      }
      String strMessage;
      if (iLength == 0) {
        strMessage = "";
      }
      else {
        try {
          strMessage = Encoding.UTF8.GetString(aBuffer, 0, iLength);
        }
        catch(Exception e) {
          // On a decoding error the message keeps a short exception text followed by the bytes
          // decoded with the platform default encoding.
          strMessage = "EXC " + CException.eMiniInString(e) + " - " + Encoding.Default.GetString(aBuffer, 0, iLength);
        }
      }
      pSequenceX3Imp.getX3ImpReply().setValue(formatStateMessage(strMessage));
      // Resets the phase counter through reinitNumReply(0) once the text is stored, and leaves the
      // request not complete.
      reinitNumReply(0);
      setNotComplete();
      if (pTracer.traceLevelFilter(9)) {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("readReplyB");
        trc.appendDescr("Message : X3ImpReply.getStrValue", new String[] { pSequenceX3Imp.getX3ImpReply().getStrValue() });
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }
      return getStatus();
    }

    private String formatStateMessage(String aMessage) {
      return aMessage.Replace(" - ", "\n");
    }


    internal virtual CX3ImpReply getX3ImpReply() {
      return pSequenceX3Imp.getX3ImpReply();
    }


    public override byte[] buildBuffer140B() {
      // The node layout comes from the definitions for the remote side's protocol number, so the
      // same report id may stream differently per server protocol.
      int iRemoteVersion = pSeq.getCommClient().getRemoteProtocolNum();
      CDefNode nodeDef = CProtocolDefs.getProtocoleDefs().getProtocolDef(iRemoteVersion).findNode(
          pTracer, 1211136);
      CSegmentNodeExtended node = new CSegmentNodeExtended(pTracer, nodeDef);
      CNodeExtendProperty2 nodeExtend = (CNodeExtendProperty2) (object) node.getNodeExtend(0);
      nodeExtend.setProperty2(pReportId);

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
      // The counter is raised before the switch, and readReply reads it without raising it. Called
      // after this method, readReply therefore handles the phase just sized: 2 bytes, then 4, then
      // the announced length.
      pNumReply += 1;
      switch (pNumReply) {
        case 0:
          return 2;
        case 1:
          return 4;
        case 2:
          return pLenReplyProperty <= 0 ? -1 : pLenReplyProperty;
      }
      return base.getWaitedLength();
    }

    public override int readReply(byte[] aBuffer) {
      switch (pNumReply) {
        case 0: return readReply0(aBuffer);
        case 1: return readReplyA(aBuffer);
        case 2: return readReplyB(aBuffer);
      }
      // Any other counter value raises CANT_READ and reports the value.
      throw new CCommException(CCommException.CANT_READ, "wrong NumReply=[" + pNumReply + "]");
    }
  }
}
