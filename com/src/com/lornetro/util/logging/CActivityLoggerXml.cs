/*
 * Builds a logger whose file entries are laid out by java.util.logging's XMLFormatter. Each
 * factory constructs the instance, lets the overridden initFileHandler create a rotating
 * CActivityFileHandler with that formatter, then calls the inherited open(), which attaches the
 * handler to the named Logger and sets its level. Level checks, trace mirroring, line building and
 * closing all come from CActivityLoggerStd.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.tracecli;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging
{
    /// <summary>
    /// Logger writing entries through the standard java.util.logging XML formatter instead of the
    /// text layouts.
    /// </summary>
    [Implements(new string[] { "com.lornetro.util.logging.IActivityLogger" })]
    public class CActivityLoggerXml : CActivityLoggerStd, IActivityLogger, IDescriber
    {
        // Calling a static member of the base class makes its static constructor run before this
        // class is used.
        [HideFromJava]
        static CActivityLoggerXml() => CActivityLoggerStd.na();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void nd() { }

        [LineNumberTable(62)]
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static IActivityLogger newLogger(
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
        {
            // Uses the null tracer, so entries go only to the file.
            return (IActivityLogger)newLogger(CTracerNull.getInstance(), aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount);
        }

        // Only stores the settings through the base constructor; the file handler stays null until
        // initFileHandler runs.
        [LineNumberTable(new byte[] {159, 122, 66, 114})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        protected internal CActivityLoggerXml(
          ITracer aTracer,
          string aLoggerName,
          string aFilePathPattern,
          string aLevel,
          int aFileLimit,
          int aFileCount)
          : base(aTracer, aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount)
        {
        }

        [LineNumberTable(new byte[] {159, 120, 66, 126, 108, 106})]
        [Throws(new string[] { "java.lang.Exception" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void initFileHandler()
        {
            CActivityFileHandler.mv();
            // Since buildLine is not overridden, the base version still appends the exception text
            // with its newlines, and the XML formatter then lays out the result.
            CActivityFileHandler obj = new CActivityFileHandler(getFilePathPattern(), getFileLimit(), getFileCount());
            ((Handler)obj).setFormatter((Formatter)new XMLFormatter());
            // Registering the handler here is what lets open() pass its file-handler check.
            setFileHandler(obj);
        }

        [LineNumberTable(new byte[] {159, 132, 98, 111, 103, 103})]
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
            // Handler creation has to come before open(), which rejects a logger that has no file
            // handler.
            CActivityLoggerXml activityLoggerXml = new CActivityLoggerXml(aTracer, aLoggerName, aFilePathPattern, aLevel, aFileLimit, aFileCount);
            activityLoggerXml.initFileHandler();
            // Throws if the name or level is missing, the level name is not recognised, or this
            // instance is already open.
            activityLoggerXml.open();
            return (IActivityLogger)activityLoggerXml;
        }
    }

}
