/*
 * Base for requests that send one text property to the print server and read back one text
 * property. Subclasses pass the property text to buildBuffer140B(String), which adds it to a
 * properties node picked by the remote protocol number. The reply comes in two reads: first five
 * bytes whose int at offset 1 gives the text length, then that many bytes. Those bytes are
 * decoded, stripped of one trailing newline and added as a property to the sequence's shared
 * X3ImpReply. A zero length completes the request without the second read.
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
  internal abstract class CX3ImpRequestGetUi : CX3ImpRequest {

    private int pLenReplyProperty = 0 ;

    internal CSequenceX3Imp pSequenceX3Imp ;

    /// <summary>
    /// Reads the length at offset 1 of the five-byte header; the byte at offset 0 is not read here.
    /// </summary>
    internal virtual int readReplyA(byte[] aBuffer) {
      pLenReplyProperty = CBytesFacilities.bytesToInt(aBuffer, 1);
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
    /// Decodes exactly pLenReplyProperty bytes from the start of the buffer, so the buffer must
    /// hold at least that many.
    /// </summary>
    internal virtual int readReplyB(byte[] aBuffer) {
      String sValue ;
      try {
        sValue = Encoding.UTF8.GetString(aBuffer, 0, pLenReplyProperty);
      }
      catch(Exception e) {
        // On a decoding error the exception message is put before the default-encoding text.
        sValue = e.Message + Encoding.Default.GetString(aBuffer, 0, pLenReplyProperty);
      }
      int len = sValue.Length;
      // Removes a single trailing newline only: "abc\n" becomes "abc", and a lone "\n" becomes
      // empty.
      if ((len > 0) && sValue[len - 1] == '\n') {
        if (len > 1) {
          sValue = sValue.Substring(0, len - 1);
        }
        else {
          sValue = "";
        }
      }
      CStructProperty prop = new CStructProperty(pTracer, true, sValue);
      pSequenceX3Imp.getX3ImpReply().addProperty(prop);
      // Resets the phase counter after storing the property and leaves the request not complete.
      reinitNumReply();
      setNotComplete();
      if (pTracer.traceLevelFilter(9)) {
        CTraceBuffer trc = pTracer.popTraceBuffer();
        trc.appendMethodName("readReplyB");
        prop.addDescrInTB(trc);
        pTracer.trace(this, 9, trc);
        pTracer.pushTraceBuffer(trc);
      }
      return getStatus();
    }


    internal CX3ImpRequestGetUi(ITracer aTracer, CSequenceX3Imp aSeq, int aId)
      : base(aTracer, aSeq, aId) {
      this.pSequenceX3Imp = aSeq;
    }


    internal virtual byte[] buildBuffer140B(String aPropertyValue) {
      int iRemoteVersion = pSequenceX3Imp.getCommClient().getRemoteProtocolNum();
      CDefNode nodeDef = CProtocolDefs.getProtocoleDefs().getProtocolDef(iRemoteVersion).findNode(pTracer,
          1182464);
      CSegmentNodeExtended node = new CSegmentNodeExtended(pTracer, nodeDef);
      CNodeExtendProperties nodeExtend = (CNodeExtendProperties) (object) node.getNodeExtend(0);
      // The value goes in as one TEXT property; each subclass ends it with a newline.
      nodeExtend.addProperty(new CStructProperty(pTracer, CStructProperty.TEXT, aPropertyValue));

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


    internal virtual CX3ImpReply getX3ImpReply() {
      return pSequenceX3Imp.getX3ImpReply();
    }


    public override int getWaitedLength() {
      // Raised before the switch, so readReply, which does not raise it, handles the phase this
      // call sized: 5 bytes, then the announced length, or -1 when none was announced.
      pNumReply += 1;
      switch (pNumReply) {
        case 0:
          return 5;
        case 1:
          return pLenReplyProperty <= 0 ? -1 : pLenReplyProperty;
      }
      return base.getWaitedLength();
    }

    public override int readReply(byte[] aBuffer) {
      switch (pNumReply) {
        case 0:
          return readReplyA(aBuffer);
        case 1:
          return readReplyB(aBuffer);
      }
      throw new CCommException(CCommException.CANT_READ, "wrong NumReply=[" + pNumReply + "]");
    }
  }
}
