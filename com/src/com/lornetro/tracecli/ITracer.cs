/*
 * Declares a tracer. Its trace overloads take a message as a String, StringBuilder or
 * CTraceBuffer, optionally with a sender object, an int level or an exception. It also declares
 * level and module filters, flags for which trace kinds are on, a timer, and push and pop methods
 * for trace buffers.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.tracecli
{
    public interface ITracer
    {
        #region Attributs
        /// <summary>
        /// &lt;init&gt; is the JVM's internal name for a constructor.
        /// </summary>
        const String CONSTRUCTOR = "<init>";
        /// <summary>
        /// Some levels share a value: LEVEL_BUFFER equals LEVEL_MAX at 10, and LEVEL_CALLS equals
        /// LEVEL_MIN and LEVEL_ONE at 1.
        /// </summary>
        const int LEVEL_BUFFER = 10;
        const int LEVEL_CALLS = 1;
        const int LEVEL_DEBUG = 9;
        const int LEVEL_MAX = 10;
        const int LEVEL_MIN = 1;
        const int LEVEL_ONE = 1;
        const int LEVEL_PARAMETERS = 5;
        const int LEVEL_ZERO = 0;
        const String LIB_MODULE_DISABLED = "module trace disabled.";
        #endregion

        #region Methodes
        void trace(String str);
        void trace(Object obj, String str, Exception t);
        void trace(Object obj, Exception t);
        void trace(Object obj, int i, String str);
        double startTimer();
        CTraceBuffer popTraceBuffer();
        void trace(Object obj, int i, CTraceBuffer ctb);
        void pushTraceBuffer(CTraceBuffer ctb);
        double stopTimer();
        double getDuration();
        int getLevel();
        bool hasTraceCli();
        CTraceCli getTraceCli();
        bool isTraceBufferOn();
        bool isTraceCallsOn();
        bool isTraceDebugOn();
        bool isTraceParametersOn();
        void trace(Object obj, CTraceBuffer ctb, Exception t);
        void trace(Object obj, int i, StringBuilder sb);
        void trace(Object obj, String str);
        void trace(Object obj, StringBuilder sb);
        void trace(Object obj, StringBuilder sb, Exception t);
        void trace(StringBuilder sb);
        bool traceLevelFilter(int i);
        bool traceModuleFilter(String str);
        #endregion
    }
}
