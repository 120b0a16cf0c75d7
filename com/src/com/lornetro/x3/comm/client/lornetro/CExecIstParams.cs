/*
 * Holds the parameter definitions of an execution request in an ArrayList and traces every
 * addition. Both add overloads end in the typed add. It first writes a trace entry describing the
 * list and the new parameter, then stores the parameter. The text and trace descriptions report
 * only the number of parameters.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro
{
    [SourceFile("CLornetroExecIstArgs.java")]
    [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    [System.Serializable]
    [Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/client/lornetro/CExecIstParamDef;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
    internal class CExecIstParams : ArrayList, IDescriber, ITraceDescriber
    {
        internal const string LIB_METHOD_ADD = "add";
        internal const string LIB_NB_PARAMS = "nbParams";

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ITracer pTracer;
        private const long serialVersionUID = -3142928078697623444;

        [LineNumberTable(new byte[] { 159, 15, 98, 105, 104 })]
        internal CExecIstParams(ITracer aTracer)
        {
            this.pTracer = aTracer;
        }

        [LineNumberTable(new byte[] { 159, 10, 98, 114 })]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "nbParams", this.size());
            return aSB;
        }

        [LineNumberTable(new byte[] { 159, 7, 130, 115 })]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("nbParams", this.size());
            return aTB;
        }

        [LineNumberTable(new byte[] { 159, 13, 130, 104 })]
        public virtual bool add(CExecIstParamDef aExecIstParamDef)
        {
            // Tracing runs before base.add, so the traced nbParams is the count before insertion;
            // adding to an empty list traces nbParams 0.
            this.traceAddParam(aExecIstParamDef);
            return base.add((object) aExecIstParamDef);
        }

        [LineNumberTable(new byte[] { 159, 0, 130, 109, 109, 105, 105, 112, 111 })]
        private void traceAddParam(CExecIstParamDef aExecIstParamDef)
        {
            // The buffer popped here is returned by pushTraceBuffer after the trace call.
            CTraceBuffer ctb = this.pTracer.popTraceBuffer();
            ctb.appendMethodName("add");
            ctb.appendDescr((ITraceDescriber) this);
            // The parameter's own trace description uses getTypLabel, so an unknown type code
            // shows as its error message instead of throwing.
            ctb.appendDescr((ITraceDescriber) aExecIstParamDef);
            this.pTracer.trace(this, 9, ctb);
            this.pTracer.pushTraceBuffer(ctb);
        }

        // Starting capacity only, for the StringBuilder in toStringDescr.
        [LineNumberTable(553)]
        public virtual int getLengthOfDescr() => 512;

        [LineNumberTable(563)]
        public virtual string toStringDescr() => this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();

        [LineNumberTable(493)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        public override bool add(object obj)
        {
            // Routes add calls made through the untyped ArrayList to the typed add, so they are
            // traced too; an object that is not a CExecIstParamDef fails on the cast before
            // anything is traced or stored.
            return this.add((CExecIstParamDef) obj);
        }
    }
}
