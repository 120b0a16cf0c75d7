/*
 * Sends "X3ImpVerifyAppli:" followed by the given application name and a newline through the
 * shared exchange, and stores the server's reply as a property.
 */
using System;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestGetUiVERIFAPP : CX3ImpRequestGetUi {

    private String pAppli ;

    internal CX3ImpRequestGetUiVERIFAPP(ITracer aTracer, CSequenceX3Imp aSeq, String aAppli)
      : base(aTracer, aSeq, 12) {
      this.pAppli = aAppli;
    }

    public override byte[] buildBuffer140B() {
      return buildBuffer140B("X3ImpVerifyAppli:" + pAppli + "\n");
    }
  }
}
