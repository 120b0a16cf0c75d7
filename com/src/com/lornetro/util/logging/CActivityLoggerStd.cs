/*
 * Wraps a java.util.logging Logger for one named activity log that writes through a single
 * CActivityFileHandler. Construction only stores the name, path pattern, level name, size limit
 * and file count. initFileHandler then builds the handler, and open looks up the Logger by name,
 * strips its existing handlers, attaches the file handler, sets the level and stops propagation to
 * parent handlers. Every logging call funnels into the private log method, which may write a trace
 * record and writes to the Logger only while it is open. close detaches and closes the handler and
 * clears the Logger reference.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util.logging;
using com.lornetro.tracecli;
using ikvm.@internal;
using FileHandler = java.util.logging.FileHandler;
using Handler = java.util.logging.Handler;
using Level = java.util.logging.Level;

namespace com.lornetro.util.logging
{
    [Implements(new string[] { "com.lornetro.util.logging.IActivityLogger" })]
    public class CActivityLoggerStd : CObject, IActivityLogger, IDescriber
    {
        [HideFromJava]
        static CActivityLoggerStd() => CObject.hv();

        // Format strings for CStringFacilities.sprintf; the logger name is the single argument,
        // e.g. "Open logger [orders]" for the name orders.
        private const string FORMAT_CLOSELOG = "Close logger [%s]";

        private const string FORMAT_OPENLOG = "Open logger [%s]";

        public const string LABEL_LEVEL = "Level";

        // These values match the method names recorded as the source method of the open and close
        // records.
        private const string LIB_METHOD_CLOSE = "close";

        private const string LIB_METHOD_OPEN = "open";

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pFileCount;

        // Null until setFileHandler is called, and open refuses to run while it is null. close
        // closes the handler but leaves this reference in place.
        private CActivityFileHandler pFileHandler;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pFileLimit;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string pFilePathPattern;

        // Kept as the level name; open converts it, and the describe methods and getLevel report
        // it as text.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string pLevel;

        // Set by open and cleared by close; isOpened tests it, so it acts as the open flag for
        // log, isLoggable and close.
        private Logger pLogger;

        // Created lazily by nc and reused for every Logger lookup in open.
        [SpecialName]
        private static CallerID callerId;

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void na() { }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(78)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IActivityLogger newLogger(
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
        {
            // Supplies CTracerNull.getInstance() as the tracer and otherwise behaves exactly like
            // the tracer overload below.
            return CActivityLoggerStd.newLogger(CTracerNull.getInstance(), aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount);
        }

        [LineNumberTable(new byte[] {159, 114, 98, 235, 34, 232, 95, 104, 105, 105, 105})]
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal CActivityLoggerStd(
          ITracer aTracer,
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
          : base(aTracer, aLoggerName)
        {
            pFileHandler = (CActivityFileHandler)null;
            pFilePathPattern = aFilePathPattern;
            pLevel = aLevel;
            pFileLimit = aFileLimit;
            pFileCount = aFileCount;
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 75, 98, 126, 108, 106})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void initFileHandler()
        {
            CActivityFileHandler.mv();
            CActivityFileHandler obj = new CActivityFileHandler(getFilePathPattern(), getFileLimit(), getFileCount());
            ((Handler)obj).setFormatter((Formatter)new CActivityFormaterStd());
            setFileHandler(obj);
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {
        159,
        38,
        66,
        105,
        113,
        105,
        113,
        105,
        145,
        105,
        191,
        27,
        119,
        104,
        114,
        151,
        114,
        142,
        111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void open()
        {
            if (!hasLoggerName())
            {
                string message = "No \"LoggerName\" available to configure Logger.";
                throw new Exception(message);
            }
            if (!hasLevel())
            {
                string message = "No \"Level\" available to configure Logger.";
                throw new Exception(message);
            }
            if (!hasFileHandler())
            {
                string message = "No instance of FileHandler available to configure Logger.";
                throw new Exception(message);
            }
            if (isOpened())
            {
                StringBuilder sb = new StringBuilder();
                string message = sb.append("The Logger [").append(pLogger.getName()).append("] is already opened.").toString();
                throw new Exception(message);
            }
            // The level name is converted through CActivityUtils, so an unrecognised name fails
            // here, before the shared Logger is touched.
            Level level = CActivityUtils.levelToLevel(pLevel);
            // Logger.getLogger returns the same Logger for the same name. Two activity loggers
            // with one name therefore share it, and the later open replaces the handlers of the
            // earlier one.
            pLogger = Logger.getLogger(getLoggerName(), CActivityLoggerStd.nc());
            // Clearing existing handlers first leaves this file handler as the only one on the
            // Logger, so records are not also written by handlers added elsewhere.
            removeCurrentsHandlers();
            pLogger.addHandler((Handler)pFileHandler);
            pLogger.setLevel(level);
            string aLine = CStringFacilities.sprintf(FORMAT_OPENLOG, getLoggerName());
            // The open record is written before parent handlers are turned off. It can therefore
            // also reach them if the Logger still uses them.
            logInfo((object)this, "open", aLine);
            // From here on, records go only to the file handler and not to handlers of parent
            // loggers.
            pLogger.setUseParentHandlers(false);
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 128, 98, 111, 103, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IActivityLogger newLogger(
          ITracer aTracer,
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
        {
            // Construction, handler setup and open run in that order. An exception in any step
            // propagates and no logger is returned.
            CActivityLoggerStd activityLoggerStd = new CActivityLoggerStd(aTracer, aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount);
            activityLoggerStd.initFileHandler();
            activityLoggerStd.open();
            return (IActivityLogger)activityLoggerStd;
        }

        [LineNumberTable(305)]
        protected internal virtual bool isOpened() => pLogger != null;

        [LineNumberTable(228)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getLoggerName() => getId();

        [LineNumberTable(195)]
        protected internal virtual CActivityFileHandler getFileHandler() => pFileHandler;

        [LineNumberTable(211)]
        protected internal virtual string getFilePathPattern() => pFilePathPattern;

        [LineNumberTable(203)]
        protected internal virtual int getFileLimit() => pFileLimit;

        [LineNumberTable(187)]
        protected internal virtual int getFileCount() => pFileCount;

        [LineNumberTable(new byte[] {159, 28, 162, 104})]
        protected internal virtual void setFileHandler(CActivityFileHandler aFileHandler) => pFileHandler = aFileHandler;

        [LineNumberTable(298)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isLoggable(Level aLevel) => isOpened() && pLogger.isLoggable(aLevel);

        [LineNumberTable(new byte[] {
        159,
        58,
        130,
        147,
        109,
        105,
        124,
        106,
        106,
        101,
        145,
        112,
        173,
        137,
        141,
        153})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void log(object aWho, string aMethod, Level aLevel, string aLine, System.Exception e)
        {
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
                ctraceBuffer.appendMethodName(aMethod);
                ctraceBuffer.appendDescr("LOG", new string[1] { aLevel.getName() });
                ctraceBuffer.append(' ');
                ctraceBuffer.append(aLine);
                if (e != null)
                    ctraceBuffer.append('\n').appendThrowableDescr(e);
                pTracer.trace(aWho, 9, ctraceBuffer);
                pTracer.pushTraceBuffer(ctraceBuffer);
            }
            if (isOpened())
            {
                // buildLine is virtual, so the subclass decides how the exception text is merged
                // into the message. The trace record above gets the raw line and the exception
                // separately.
                aLine = buildLine(aLine, e);
                // logp records the label from whoToSourceClassName as the source class and aMethod
                // as the source method.
                pLogger.logp(aLevel, whoToSourceClassName(aWho), aMethod, aLine);
            }
        }

        [LineNumberTable(new byte[] {
        159,
        104,
        130,
        132,
        103,
        105,
        106,
        110,
        137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string buildLine(string aLine, System.Exception e)
        {
            if (e != null)
            {
                StringBuffer stringBuffer = new StringBuffer();
                stringBuffer.append(aLine);
                stringBuffer.append(' ');
                stringBuffer.append(CException.eInString(e));
                aLine = stringBuffer.toString();
            }
            return aLine;
        }

        [LineNumberTable(new byte[] {159, 25, 130, 100, 167, 105, 223, 9})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string whoToSourceClassName(object aWho)
        {
            if (aWho == null)
                return "no who";
            if (aWho is Class)
            {
                StringBuilder stringBuilder = new StringBuilder();
                return stringBuilder.append(((Class)aWho).getName()).append("_0000").toString();
            }
            return new StringBuilder().append(Object.instancehelper_getClass(aWho).getName()).append('_').append(CXStringUtils.strAdjustRight((long)Object.instancehelper_hashCode(aWho), 4)).toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 44, 162, 145})]
        public virtual void logInfo(object aLogger, string aMethod, string aLine) =>
            log(aLogger, aMethod, Level.INFO, aLine);

        [LineNumberTable(new byte[] {159, 61, 130, 111}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void log(object aLogger, string aMethod, Level aLevel, string aLine) => log(aLogger, aMethod, aLevel, aLine, (System.Exception)null);

        [LineNumberTable(261)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool hasLoggerName() => getLoggerName() != null;

        [LineNumberTable(253)]
        private bool hasLevel() => pLevel != null;

        [LineNumberTable(245)]
        private bool hasFileHandler() => pFileHandler != null;

        [LineNumberTable(new byte[] {159, 32, 162, 109, 106, 99, 133, 111, 135})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int removeCurrentsHandlers()
        {
            Handler[] handlers = pLogger.getHandlers();
            int length = handlers == null ? -1 : handlers.Length;
            for (int i = 0; i < length; ++i)
                pLogger.removeHandler(handlers[i]);
            return length;
        }

        [LineNumberTable(new byte[] {159, 115, 98, 127, 19})]
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal CActivityLoggerStd(IActivityConfig cfg)
            : this((ITracer)cfg.getTracer(), cfg.getName(), cfg.getFilePattern(), cfg.getLevel().getName(), cfg.getFileSize(), cfg.getFileCount())
        {
        }

        [LineNumberTable(new byte[] {
        159,
        111,
        130,
        105,
        114,
        105,
        110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, "Level", pLevel);
            if (pFileHandler != null)
                pFileHandler.addDescrInSB(aSB);
            return aSB;
        }

        [LineNumberTable(new byte[] {
        159,
        107,
        66,
        105,
        124,
        105,
        110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            base.addDescrInTB(aTB);
            aTB.appendDescr("Level", new string[1] { pLevel });
            if (pFileHandler != null)
                pFileHandler.addDescrInTB(aTB);
            return aTB;
        }

        [LineNumberTable(new byte[] {159, 100, 162, 140, 109, 114, 127, 3, 113, 108, 114, 136})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void close()
        {
            if (!isOpened())
                return;
            // Parent handlers are turned back on before the close record, which reverses the order
            // used in open; that record can therefore reach them as well.
            pLogger.setUseParentHandlers(true);
            string aLine = CStringFacilities.sprintf(FORMAT_CLOSELOG, getLoggerName());
            pLogger.logp(Level.INFO, CStringFacilities.getClasseName(Object.instancehelper_getClass((object)this)), "close", aLine);
            // OFF stops further records through this Logger object, including from other code
            // using the same name, until a later open sets a level again.
            pLogger.setLevel(Level.OFF);
            // The handler is closed before it is removed. pFileHandler still refers to it
            // afterwards, and only pLogger is cleared.
            pFileHandler.close();
            pLogger.removeHandler((Handler)pFileHandler);
            pLogger = (Logger)null;
        }

        [LineNumberTable(219)]
        protected internal virtual string getLevel() => pLevel;

        [LineNumberTable(237)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IActivityRequester getRequester()
        {
            CActivityRequesterStd.nl();
            return (IActivityRequester)(new CActivityRequesterStd(getTracer(), getLoggerName(), getFileHandler()));
        }

        // logError, logWarn and logInfo only fix the Level. Only the four-argument logError passes
        // an exception on to log.
        [LineNumberTable(new byte[] {159, 50, 98, 113})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void logError(object aLogger, string aMethod, string aLine) =>
            log(aLogger, aMethod, Level.SEVERE, aLine);

        [LineNumberTable(new byte[] {159, 47, 98, 115})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void logError(
          object aLogger,
          string aMethod,
          string aLine,
          System.Exception e)
        {
            log(aLogger, aMethod, Level.SEVERE, aLine, e);
        }

        [LineNumberTable(new byte[] {159, 40, 66, 113})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void logWarn(object aLogger, string aMethod, string aLine) =>
            log(aLogger, aMethod, Level.WARNING, aLine);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(280)]
        public virtual bool isErrorLoggable() => isLoggable(Level.SEVERE);

        [LineNumberTable(288)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isInfoLoggable() => isLoggable(Level.INFO);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(314)]
        public virtual bool isWarnLoggable() => isLoggable(Level.WARNING);

        // Creates the LoggerCallerID on the first call and returns the same instance afterwards;
        // open passes it as the second argument to Logger.getLogger.
        internal static CallerID nc()
        {
            if (CActivityLoggerStd.callerId == null)
                CActivityLoggerStd.callerId = new LoggerCallerID();
            return CActivityLoggerStd.callerId;
        }

        private sealed class LoggerCallerID : CallerID
        {
            internal LoggerCallerID()
            {
            }
        }
    }
}
