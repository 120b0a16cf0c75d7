/*
 * Writes formatted log lines and framed multi-line banners through one JUL Logger, chosen once in
 * the static constructor. That logger is the one named by JUL_CATALINA when getLoggerNames lists
 * it, otherwise the root logger. Each public entry point checks that the logger is set and
 * loggable, then calls log, which names the caller with getWhoClassName, builds a padded
 * who/what/message line with buildLine, and passes it to logp. Banner methods build their rows
 * with buildBanner and log each row as its own record, in order.
 */
using System;
using System.Collections.Generic;
using java.lang;
using java.util.logging;
using java.util;
using String = System.String;
using Object = System.Object;

namespace com.lornetro.util.logging.jul
{
    public class CXJulLogger
    {
        #region Attributes

        private const int COL_WHAT_SIZE = 25;
        private const int COL_WHHO_SIZE = 25;
        private const String JUL_CATALINA = "org.apache.catalina ";
        private readonly static Logger sLogger;
        private const bool WITH_WHITE_LINE = true;
        private const int BANNER_WIDTH = 160;
        /// <summary>
        /// A framed row is the border char, a space, a 156-wide left-justified field, a space and
        /// the border char: 1+1+156+1+1 = 160, matching BANNER_WIDTH. %-156s pads but does not cut,
        /// so a longer message makes its row wider.
        /// </summary>
        private const String BANNER_FORMAT = " %-156s ";
        private const String EMPTY_LINE = "";

        #endregion Attributes

        #region Public Methods

        public static void logBanner(Level aLevel, Object aWho, String aWhat, char aChar, bool aInterline, String aFormat, params Object[] aArgs)
        {
            char v_char = aChar;

            String v_logThatBanner = null;
            List v_row = null;
            Iterator v_iterator = null;

            v_logThatBanner = EMPTY_LINE;

            v_row = buildBanner(v_char, aInterline, aFormat, aArgs);
            v_iterator = v_row.iterator();

            // Each row becomes a separate record, so the leading and trailing empty rows are
            // logged too.
            while (v_iterator.hasNext())
            {
                v_logThatBanner = (String)v_iterator.next();
                log(aLevel, aWho, aWhat, v_logThatBanner);
            }

        }

        /// <summary>
        /// Rows come out as empty, full border, framed blank, message rows, framed blank, full
        /// border, empty. With a null aFormat only those six rows remain.
        /// </summary>
        public static List buildBanner(char aChar, bool aInterline, String aFormat, params Object[] aArgs)
        {
            char v_char = aChar;

            // aArgs is applied to the whole format before the split, so placeholders may sit on
            // any line.
            String v_df = (aFormat == null) ? null : java.lang.String.format(aFormat, aArgs);

            ArrayList v_banner = new ArrayList();

            String v_full = null;
            String v_format = null;
            String v_empty = null;

            v_full = CXStringUtils.strFromChar(v_char, BANNER_WIDTH);
            v_format = new java.lang.StringBuilder()
                    .append(v_char).append(BANNER_FORMAT).append(v_char)
                    .toString();

            v_empty = java.lang.String.format(v_format, EMPTY_LINE);
            v_banner.add(EMPTY_LINE);
            v_banner.add(v_full);
            v_banner.add(v_empty);

            if (v_df != null)
            {
                int a = 0;
                // Each newline-separated piece gets its own framed row. With aInterline, a framed
                // blank row goes between pieces but not before the first, so "a\nb" gives rows a,
                // blank, b.
                foreach (String msg in java.lang.String.instancehelper_split(v_df, "\n"))
                {
                    if (aInterline && a > 0) v_banner.add(v_empty);

                    v_banner.add(java.lang.String.format(v_format, msg));

                    a = a + 1;
                }

            }

            v_banner.add(v_empty);
            v_banner.add(v_full);
            v_banner.add(EMPTY_LINE);
            return v_banner;
        }

        public static void logInfo(Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            // These wrappers skip all formatting when no logger was found or the level is filtered
            // out.
            if (sLogger == null) return;
            if (!sLogger.isLoggable(Level.INFO)) return;
            log(Level.INFO, aWho, aWhat, aFormat, aArgs);
        }

        public static void logSevere(Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            if (sLogger == null) return;
            if (!sLogger.isLoggable(Level.SEVERE)) return;
            log(Level.SEVERE, aWho, aWhat, aFormat, aArgs);
        }

        public static void logWarn(Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            if (sLogger == null) return;
            if (!sLogger.isLoggable(Level.WARNING)) return;
            log(Level.WARNING, aWho, aWhat, aFormat, aArgs);
        }

        public static void logBannerInfo(Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            if (sLogger == null) return;
            if (!sLogger.isLoggable(Level.INFO)) return;
            logBanner(Level.INFO, aWho, aWhat, '.', false, aFormat, aArgs);
        }

        public static void logBannerSevere(Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            if (sLogger == null) return;
            if (!sLogger.isLoggable(Level.SEVERE)) return;
            logBanner(Level.SEVERE, aWho, aWhat, '+', false, aFormat, aArgs);
        }

        #endregion Public Methods

        #region Private Methods

        private static String findCatalinaLoggerName()
        {
            List v_loggerNames;
            String v_name;
            Iterator v_iterator;

            v_loggerNames = CXJulUtils.getLoggerNames();
            v_iterator = v_loggerNames.iterator();
            for (; ; )
            {
                if (!v_iterator.hasNext())
                {
                    break;
                }
                v_name = (String)(Object)v_iterator.next();
                // The match ignores case, but the constant is returned rather than the listed
                // name.
                if (java.lang.String.instancehelper_equalsIgnoreCase(JUL_CATALINA, v_name))
                {
                    return JUL_CATALINA;
                }
            }
            return null;
        }

        private static String getWhoClassName(Object aWho)
        {
            String v_name = null;

            // A Class yields its simple name, and null yields "null". Any other object yields its
            // class's simple name, an underscore, and its hash code passed through strAdjustRight
            // with 4, so separate instances of one class can be told apart.
            v_name = (aWho is Class) ? ((Class)aWho).getSimpleName()
                    : (aWho == null) ? "null"
                    : java.lang.String.format("%s_%s", java.lang.Object.instancehelper_getClass(aWho).getSimpleName(), CXStringUtils.strAdjustRight(java.lang.Object.instancehelper_hashCode(aWho), 4));
            return v_name;
        }

        private static String buildLine(String aWhoName, String aWhat, String aFormat, params Object[] aArgs)
        {
            String v_format = null;

            // If formatting throws, the message becomes an ERROR line that names the format and
            // the simple class names of the arguments, joined with commas.
            try
            {
                v_format = java.lang.String.format(aFormat, aArgs);

            }
            catch (System.Exception x)
            {
                String v_fmt = "";
                foreach (Object i in aArgs)
                {
                    if (java.lang.String.instancehelper_length(v_fmt) > 0) v_fmt = new java.lang.StringBuilder().append(v_fmt).append(',').toString();
                    v_fmt = new java.lang.StringBuilder().append(v_fmt).append(java.lang.Object.instancehelper_getClass(i).getSimpleName()).toString();
                }
                v_format = java.lang.String.format("ERROR: can't format [%s] with [%s]", aFormat, v_fmt);
            }
            // The who and what columns each go through strAdjustRight with width 25 and are joined
            // to the message with "| " separators.
            return java.lang.String.format("%s| %s| %s", CXStringUtils.strAdjustRight(aWhoName, COL_WHAT_SIZE, ' '), CXStringUtils.strAdjustRight(aWhat, COL_WHHO_SIZE, ' '), v_format);
        }

        private static void log(Level aLevel, Object aWho, String aWhat, String aFormat, params Object[] aArgs)
        {
            String v_whoName = getWhoClassName(aWho);
            String v_line = buildLine(v_whoName, aWhat, aFormat, aArgs);

            sLogger.logp(aLevel, v_whoName, aWhat, v_line);
        }

        private static Logger findCatalinaLogger()
        {
            String v_catalinaLoggerName = findCatalinaLoggerName();
            // The static constructor compares the result with the root logger by identity to
            // report this fallback.
            return (v_catalinaLoggerName == null) ? CXJulUtils.getRootLogger()
                    : CXJulUtils.getLogger(v_catalinaLoggerName);
        }

        #endregion Private Methods

        static CXJulLogger()
        {
            // Assigned before the calls below, because logSevere and logInfo return early while
            // sLogger is null.
            sLogger = findCatalinaLogger();
            if (sLogger == CXJulUtils.getRootLogger())
            {
                CXJulLogger.logSevere(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CXJulLogger).TypeHandle), "static", "ERROR: Unable to retrieve the JUL logger [%s]. Retrieves the root logger instead.", JUL_CATALINA);
            }
            CXJulLogger.logInfo(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CXJulLogger).TypeHandle), "static", "JUL LOGGERS: %s", CXJulUtils.dumpCurrentLoggers());
        }

    }
}
