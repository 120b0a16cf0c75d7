/*
 * Asks the print server for the ComputerName property through the shared one-property exchange,
 * storing the answer as a property.
 */
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.client.printsrv
{
  internal class CX3ImpRequestGetUiCOMPUTERNAME : CX3ImpRequestGetUi {

    internal CX3ImpRequestGetUiCOMPUTERNAME(ITracer aTracer, CSequenceX3Imp aSeq)
      : base(aTracer, aSeq, 13) {
    }

    public override byte[] buildBuffer140B() {
      return buildBuffer140B("ComputerName\n");
    }
  }
}
