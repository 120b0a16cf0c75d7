/*
 * Static helpers that write level-9 debug trace records through an ITracer. Each record borrows a
 * buffer from the tracer, appends the method name, then the content, traces it, and pushes the
 * buffer back. The content is formatted text, the output of an ITraceDescriber, or up to three
 * id/value pairs. The shorter pair overloads pass null ids to the three-pair overload, and
 * traceDbgMemory hands its figures to the format overload.
 */
using java.lang;

namespace com.lornetro.tracecli
{
    public class CTraceUtils : java.lang.Object
    {
        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName,
            string aFormat,
            params object[] aArgs)
        {
            // The buffer is borrowed from the tracer and must be pushed back after trace, so it
            // can be reused. If trace throws, it is not returned.
            global::com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
            traceBuffer.appendMethodName(aMethodName);
            traceBuffer.appendText(aFormat, aArgs);
            // Level 9 is the debug level used by every helper in this class.
            aTracer.trace(aWho, 9, traceBuffer);
            aTracer.pushTraceBuffer(traceBuffer);
        }

        /// <summary>
        /// The describer writes its own fields into the borrowed buffer, after the method name and
        /// before the trace call. If addDescrInTB throws, the buffer is not pushed back.
        /// </summary>
        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName,
            global::com.lornetro.tracecli.ITraceDescriber aDescriber)
        {
            global::com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
            traceBuffer.appendMethodName(aMethodName);
            aDescriber.addDescrInTB(traceBuffer);
            aTracer.trace(aWho, 9, traceBuffer);
            aTracer.pushTraceBuffer(traceBuffer);
        }

        public static void traceDbgMemory(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName)
        {
            // The memory figures are sampled before gc runs, so they show the state before
            // collection.
            long totalMemory = global::java.lang.Runtime.getRuntime().totalMemory();
            long freeMemory = global::java.lang.Runtime.getRuntime().freeMemory();
            long maxMemory = global::java.lang.Runtime.getRuntime().maxMemory();
            global::java.lang.Runtime.getRuntime().gc();
            // %,d prints the numbers with locale grouping separators.
            global::com.lornetro.tracecli.CTraceUtils.traceDbg(aTracer, aWho, aMethodName, "TotalMem=[%,d] FreeMem=[%,d] MaxMem=[%,d]", global::java.lang.Long.valueOf(totalMemory), global::java.lang.Long.valueOf(freeMemory), global::java.lang.Long.valueOf(maxMemory));
        }

        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName)
        {
            // All three ids are null, so this resolves to the three-pair overload and every pair
            // is skipped. The record holds only the method name. C# prefers this non-params
            // overload over the params form with the same argument count.
            global::com.lornetro.tracecli.CTraceUtils.traceDbg(
                aTracer,
                aWho,
                aMethodName,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName,
            string aId,
            string aValue)
        {
            // Only the first pair is set. The null second and third ids make the three-pair
            // overload skip those pairs.
            global::com.lornetro.tracecli.CTraceUtils.traceDbg(aTracer, aWho, aMethodName, aId, aValue, null, null, null, null);
        }

        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName,
            string aId,
            string aValue,
            string aId2,
            string aValue2)
        {
            // The third id is null, so only the first two pairs reach the buffer.
            global::com.lornetro.tracecli.CTraceUtils.traceDbg(aTracer, aWho, aMethodName, aId, aValue, aId2, aValue2, null, null);
        }

        public static void traceDbg(
            global::com.lornetro.tracecli.ITracer aTracer,
            object aWho,
            string aMethodName,
            string aId,
            string aValue,
            string aId2,
            string aValue2,
            string aId3,
            string aValue3)
        {
            // A null id skips its pair, but a null value is still written when its id is set.
            global::com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
            traceBuffer.appendMethodName(aMethodName);
            // Pairs are appended in argument order, so a record with ids "a" and "b" lists a
            // before b. A null first id with a set second id still writes the second pair.
            if (aId != null)
                traceBuffer.appendDescr(aId, aValue);
            if (aId2 != null)
                traceBuffer.appendDescr(aId2, aValue2);
            if (aId3 != null)
                traceBuffer.appendDescr(aId3, aValue3);
            aTracer.trace(aWho, 9, traceBuffer);
            aTracer.pushTraceBuffer(traceBuffer);
        }

        /// <summary>
        /// All members are static and the class holds no fields, so an instance carries no state.
        /// </summary>
        public CTraceUtils()
        {
        }
    }
}
