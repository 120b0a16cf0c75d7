/*
 * Sends the X3ImpPing property text through the shared one-property exchange and stores the
 * property the server answers with.
 */
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestGetUiPING : CX3ImpRequestGetUi {

    internal CX3ImpRequestGetUiPING(ITracer aTracer, CSequenceX3Imp aSeq)
      : base(aTracer, aSeq, 11) {
    }

    public override byte[] buildBuffer140B() {
      return buildBuffer140B("X3ImpPing\n");
    }
  }
}
