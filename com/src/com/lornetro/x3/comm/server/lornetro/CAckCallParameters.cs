/*
 * Holds an ordered list of acknowledgement-call parameter objects and exposes, across all of them,
 * their values, their modified entries and their total value count. The five-argument constructor
 * first delegates to the two-argument one, which sets the tracer and protocol version. It then
 * calls init, which turns a flat definition array and a flat value array into one parameter per
 * group of four definition ints. When tracing passes level 9, the list's size is described and
 * traced. setAckCallReport stores a report string and traces it only when debug tracing is on.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using java.util;
using IKVM.Attributes;
using System.Runtime.Serialization;
using IKVM.Runtime;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.server.lornetro
{
    [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    [Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/server/lornetro/CAckCallParameter;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
    [Serializable]
    public class CAckCallParameters : ArrayList, IDescriber, ITraceDescriber
    {
        internal const string LIB_METHOD_SAR = "setAckCallReport";
        internal const string LIB_REPORT = " REPORT:";
        internal const string LIB_SIZE = "size";
        private const long serialVersionUID = 628532220541810070L;
        private string pAckCallReport;
        private ITracer pTracer;
        private int pDebugFlag;
        private int protocolVersion;
        [LineNumberTable(new byte[] { 159, 130, 98, 108, 105, 105, 144, 109, 104, 105, 112, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CAckCallParameters(ITracer aTracer, int[] aDefs, CStructResu[] aValues, int aDebugFlag, int protocolVersion) : this(aTracer, protocolVersion)
        {
            // init must run after the delegated constructor, because each new parameter is built
            // with pTracer and protocolVersion.
            this.init(aDefs, aValues);
            this.pDebugFlag = aDebugFlag;
            // The popped trace buffer is pushed back after tracing, so skipping early here avoids
            // taking a buffer at all.
            if (!this.pTracer.traceLevelFilter(9))
                return;
            CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
            traceBuffer.appendConstructorName();
            this.addDescrInTB(traceBuffer);
            this.pTracer.trace(this, 9, traceBuffer);
            this.pTracer.pushTraceBuffer(traceBuffer);
        }

        [Signature("()Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;")]
        [LineNumberTable(new byte[] { 159, 104, 130, 167, 104, 99, 133, 180, 99, 148, 167 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual ArrayList getModifiedParams()
        {
            // Each parameter whose isModified is true adds its own entries, tagged with its list
            // index as the parameter number. The result is empty when nothing changed or the list
            // is empty.
            ArrayList arrayList = new ArrayList();
            int size = this.size();
            for (int index = 0; index < size; ++index)
            {
                if (((CAckCallParameter)this.get(index)).isModified())
                {
                    int paramNum = index;
                    ((CAckCallParameter)this.get(index)).addModifiedParamsInTbl(arrayList, paramNum);
                }
            }
            return arrayList;
        }

        [LineNumberTable(134)]
        public virtual string getAckCallReport() => this.pAckCallReport;

        [LineNumberTable(new byte[] { 159, 98, 130, 131, 104, 99, 133, 117, 135 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNbValues()
        {
            // Sums each parameter's value count, so parameters holding 1 and 3 values give 4. An
            // empty list gives 0.
            int nbValues = 0;
            int size = this.size();
            for (int index = 0; index < size; ++index)
                nbValues += ((CAckCallParameter)this.get(index)).getNbValues();
            return nbValues;
        }

        [LineNumberTable(97)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CTraceBuffer dumpInfosInTB(CTraceBuffer aTB) => this.dumpInfosInTB(aTB, '\n');

        [LineNumberTable(new byte[] { 159, 133, 162, 233, 53, 200, 232, 72, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CAckCallParameters(ITracer aTracer, int aRemoteProtocolNum)
        {
            // The list starts empty, and the report stays null until setAckCallReport is called.
            this.pAckCallReport = (string)null;
            this.pDebugFlag = 0;
            this.protocolVersion = aRemoteProtocolNum;
            this.pTracer = aTracer;
        }

        [LineNumberTable(new byte[] { 159, 89, 98, 102, 99, 131, 227, 69, 136, 101, 104, 104, 104, 136, 154, 141, 138, 170 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init(int[] aDefs, CStructResu[] aValues)
        {
            // Each parameter uses four consecutive ints: dimension, value count, size and type.
            // Integer division drops a trailing partial group, so 9 ints give 2 parameters and the
            // ninth is ignored.
            int nbParams = aDefs.Length / 4;
            int valueIdx = 0;
            for (int paramIdx = 0; paramIdx < nbParams; ++paramIdx)
            {
                int defIdx = paramIdx * 4;
                int dim = aDefs[defIdx];
                int nbValues = aDefs[defIdx + 1];
                int x3Size = aDefs[defIdx + 2];
                int x3Type = aDefs[defIdx + 3];
                CAckCallParameter parameter = new CAckCallParameter(this.pTracer, dim, x3Type, x3Size, this.protocolVersion);
                // The returned index becomes the starting point for the next parameter, so aValues
                // must hold the values of all parameters back to back, in definition order.
                int nextValueIdx = parameter.initValues(aValues, valueIdx, nbValues);
                this.add(parameter);
                valueIdx = nextValueIdx;
            }
        }

        [LineNumberTable(new byte[] { 159, 121, 66, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("size", this.size());
            return aTB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 116, 161, 67, 133, 102, 139, 137, 104, 99, 133, 117, 135, 102, 139 })]
        public virtual CTraceBuffer dumpInfosInTB(CTraceBuffer aTB, char aSeparator)
        {
            // A separator of 0 writes no leading separator. A separator of '\n' (10) also brackets
            // the dump with appendLine('*', 3) before and after.
            if (aSeparator > 0)
            {
                if (aSeparator == 10)
                    aTB.appendLine('*', 3);
                aTB.append(aSeparator);
            }
            int size = this.size();
            for (int index = 0; index < size; ++index)
                ((CAckCallParameter)this.get(index)).dumpInfosInTB(aTB, index, aSeparator);
            if (aSeparator == 10)
                aTB.appendLine('*', 3);
            return aTB;
        }

        [LineNumberTable(new byte[] { 159, 75, 66, 142, 109, 109, 109, 105, 112, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceAckCallReport(string aReport)
        {
            // The report is gated on debug tracing, not on the level-9 filter that the constructor
            // uses.
            if (!this.pTracer.isTraceDebugOn())
                return;
            CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
            traceBuffer.appendMethodName("setAckCallReport");
            traceBuffer.append(" REPORT:");
            traceBuffer.append(aReport);
            this.pTracer.trace(this, 9, traceBuffer);
            this.pTracer.pushTraceBuffer(traceBuffer);
        }

        [LineNumberTable(143)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLengthOfDescr() => 64 * this.size();

        [LineNumberTable(new byte[] { 159, 124, 66, 146 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "size", this.size());
            return aSB;
        }

        [LineNumberTable(63)]
        public virtual int getDebugFlag() => this.pDebugFlag;

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] { 159, 93, 66, 141, 136, 21, 231, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object[] getParamsValues()
        {
            // Values keep list order. getJavaValue may throw, and this method declares
            // java.lang.Exception, which lets that exception propagate.
            object[] objArray = new object[this.size()];
            for (int index = 0; index < objArray.Length; ++index)
                objArray[index] = ((CAckCallParameter)this.get(index)).getJavaValue();
            return objArray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 80, 66, 136, 106 })]
        public virtual void setAckCallReport(string aReport)
        {
            this.pAckCallReport = aReport;
            // The report is stored before tracing, so the stored value does not depend on the
            // tracer.
            this.traceAckCallReport(aReport);
        }

        [LineNumberTable(260)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string toStringDescr() => this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();

        // Always requests the acknowledgement-call report.
        [LineNumberTable(287)]
        public virtual bool wantAckCallReport() => true;

        // The serialization constructor restores state only through the base list.
        [HideFromJava]
        protected CAckCallParameters(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
