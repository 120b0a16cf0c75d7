/*
 * Holds one EHistoryMovment for a CHistoryObject and describes it as the movement's getLib() text
 * under the label "Movment", both in string descriptions and in trace buffers.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;

namespace evtarix.x3.history
{
    public class CHistoryUpdator : CHistoryObject
    {
        /// <summary>
        /// A shared key, so both describer methods label the movement the same way.
        /// </summary>
        private const string LABEL_MVT = "Movment";

        private EHistoryMovment pMovment;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 137, 66, 106, 104
        })]
        internal CHistoryUpdator(ITracer aTracer, EHistoryMovment aMovment) : base(aTracer)
        {
            // Stores the movement unchanged; nothing else is set.
            this.pMovment = aMovment;
        }

        [LineNumberTable(54)]
        internal virtual EHistoryMovment getMovment()
        {
            return this.pMovment;
        }

        [LineNumberTable(62)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual string getMovmentLib()
        {
            // Goes through the virtual getMovment, so an override there changes the text both
            // describers output.
            return this.getMovment().getLib();
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162, 146
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, LABEL_MVT, this.getMovmentLib());
            return aSB;
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 66, 156
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // The text is wrapped in a one-element array, the same form CHistorySpliter uses for
            // the delivery id.
            aTB.appendDescr(LABEL_MVT, new string[]
            {
                this.getMovmentLib()
            });
            return aTB;
        }
    }
}
