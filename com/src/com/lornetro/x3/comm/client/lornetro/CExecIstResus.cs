/*
 * Holds the result structures of one parameter definition in an ArrayList and traces each
 * addition. Items added through either add overload are first described in a trace entry together
 * with the list, then stored. CExecIstParamDef owns one of these and fills it from addResu. The
 * text and trace descriptions of the list give only its result count.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro
{
    [SourceFile("CLornetroExecIstArgs.java")]
    [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    [System.Serializable]
    [Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructResu;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
    internal class CExecIstResus : ArrayList, IDescriber, ITraceDescriber
    {
        internal const string LIB_METHOD_ADD = "add";
        internal const string LIB_NB_RESU = "nbResus";

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ITracer pTracer;
        private const long serialVersionUID = 7208653389763138689;

        [LineNumberTable(new byte[] { 158, 248, 66, 105, 104 })]
        internal CExecIstResus(ITracer aTracer)
        {
            this.pTracer = aTracer;
        }

        [LineNumberTable(new byte[] { 158, 243, 66, 114 })]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "nbResus", this.size());
            return aSB;
        }

        [LineNumberTable(new byte[] { 158, 240, 98, 115 })]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("nbResus", this.size());
            return aTB;
        }

        [LineNumberTable(new byte[] { 158, 246, 98, 104 })]
        public virtual bool add(CStructResu aResu)
        {
            // Tracing comes before base.add, so the traced nbResus is the size before this result
            // is stored; the third result added traces nbResus 2.
            this.traceAddResu(aResu);
            return base.add((object) aResu);
        }

        [LineNumberTable(new byte[] { 158, 234, 66, 109, 109, 105, 105, 112, 111 })]
        private void traceAddResu(CStructResu aResu)
        {
            // The trace buffer is borrowed from the tracer and given back with pushTraceBuffer
            // after the trace call.
            CTraceBuffer ctb = this.pTracer.popTraceBuffer();
            ctb.appendMethodName("add");
            ctb.appendDescr((ITraceDescriber) this);
            // The result is described through its own ITraceDescriber implementation.
            ctb.appendDescr((ITraceDescriber) aResu);
            this.pTracer.trace(this, 9, ctb);
            this.pTracer.pushTraceBuffer(ctb);
        }

        // Starting capacity for the StringBuilder in toStringDescr; longer text grows it.
        [LineNumberTable(644)]
        public virtual int getLengthOfDescr() => 512;

        [LineNumberTable(649)]
        public virtual string toStringDescr() => this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();

        [LineNumberTable(584)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        public override bool add(object obj)
        {
            // Calls made through the untyped ArrayList are cast and sent to the typed add so they
            // are traced as well; any other object type fails on the cast before it is stored.
            return this.add((CStructResu) obj);
        }
    }
}
