/*
 * Requests the X3ImpFileVersion property through the shared one-text-property exchange and stores
 * the server's answer as a property.
 */
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestGetUiFILEVERS : CX3ImpRequestGetUi {

    internal CX3ImpRequestGetUiFILEVERS(ITracer aTracer, CSequenceX3Imp aSeq)
      : base(aTracer, aSeq, 15) {
    }

    public override byte[] buildBuffer140B() {
      return buildBuffer140B("X3ImpFileVersion\n");
    }
  }
}
