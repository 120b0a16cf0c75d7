/*
 * Requests the X3ImpVersion property through the shared one-text-property exchange and stores the
 * server's answer as a property.
 */
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestGetUiVERS : CX3ImpRequestGetUi {

    internal CX3ImpRequestGetUiVERS(ITracer aTracer, CSequenceX3Imp aSeq)
      : base(aTracer, aSeq, 14) {
    }

    public override byte[] buildBuffer140B() {
      return buildBuffer140B("X3ImpVersion\n");
    }
  }
}
