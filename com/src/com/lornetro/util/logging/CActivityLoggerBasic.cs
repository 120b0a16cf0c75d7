/*
 * Builds activity loggers that reuse the standard open, log and close flow but give the file
 * handler a CActivityFormaterBasic formatter and put an exception's text on one line. Each static
 * newLogger overload constructs an instance, then initLogger installs the file handler and calls
 * open in that order. The overloads without a tracer pass CTracerNull.getInstance(). The
 * configuration overload rejects a null cfg before construction. getRequester hands the tracer,
 * logger name and current file handler to a CActivityRequesterBasic.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.tracecli;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging
{
    [Implements(new string[] { "com.lornetro.util.logging.IActivityLogger" })]
    public class CActivityLoggerBasic : CActivityLoggerStd, IActivityLogger, IDescriber
    {
        [HideFromJava]
        static CActivityLoggerBasic() => com.lornetro.util.logging.CActivityLoggerStd.na();

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void my() { }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(63)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static IActivityLogger newLogger(
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
        {
            // Goes through the tracer overload of this class rather than the base one, so the
            // result is a CActivityLoggerBasic with the basic formatter and line building.
            return (IActivityLogger)newLogger(CTracerNull.getInstance(), aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount);
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 122, 130, 106})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal CActivityLoggerBasic(IActivityConfig cfg)
            : base(cfg)
        {
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 132, 162, 103, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IActivityLogger initLogger(CActivityLoggerBasic logger)
        {
            logger.initFileHandler();
            logger.open();
            return (IActivityLogger)logger;
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 121, 162, 114})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal CActivityLoggerBasic(
          ITracer aTracer,
          string aLoggerName,

          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
          : base(aTracer, aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount)
        {
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 111, 66, 109, 114, 108, 106})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void initFileHandler()
        {
            CActivityFileHandler.mv();
            CActivityFileHandler obj = new CActivityFileHandler(getFilePathPattern(), getFileLimit(), getFileCount());
            ((Handler)obj).setFormatter((Formatter)new CActivityFormaterBasic());
            setFileHandler(obj);
        }

        [LineNumberTable(38)]
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static IActivityLogger newLogger(
          ITracer aTracer,
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
        {
            return (IActivityLogger)CActivityLoggerBasic.initLogger(new CActivityLoggerBasic(aTracer, aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount));
        }

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[] {159, 135, 162, 116})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IActivityLogger newLogger(IActivityConfig cfg)
        {
            // Without this check the base constructor would throw a NullPointerException when it
            // calls cfg.getTracer(); here the caller gets an Exception with a readable message
            // instead.
            if (cfg == null)
            {
                string message = "Null logger configuration";
                throw new Exception(message);
            }
            return CActivityLoggerBasic.initLogger(new CActivityLoggerBasic(cfg));
        }

        [LineNumberTable(new byte[] {
        159,
        118,
        162,
        100,
        103,
        105,
        106,
        119,
        137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string buildLine(string aLine, System.Exception e)
        {
            if (e != null)
            {
                StringBuffer stringBuffer = new StringBuffer();
                stringBuffer.append(aLine);
                stringBuffer.append(' ');
                stringBuffer.append(String.instancehelper_replace(CException.eInString(e), '\n', '|'));
                aLine = stringBuffer.toString();
            }
            return aLine;
        }

        [LineNumberTable(116)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IActivityRequester getRequester()
        {
            CActivityRequesterBasic.ni();
            // Each call creates a new requester that shares this logger's file handler; before
            // initFileHandler has run, that handler is null.
            return (IActivityRequester)new CActivityRequesterBasic(getTracer(), getLoggerName(), getFileHandler());
        }
    }

}
