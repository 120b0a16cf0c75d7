/*
 * Declares a formatted log. It writes lines tagged with a sender object, free text with optional
 * parameters, and label-value pairs for strings, ints, longs and booleans. It also writes error
 * entries with an optional exception, and titles.
 */
using System;

namespace com.lornetro.util
{
    public interface IFormatedLog
    {
        #region Attributs
        /// <summary>
        /// A section sign character, named as the separator for titles.
        /// </summary>
        const char SEPARATOR_TITLE = '§';
        #endregion

        #region Methodes
        void logLine(Object sender, String inf);
        void logLine(Object sender, String inf, String inf2);
        void logLine(Object sender, String inf, String inf2, String inf3);
        void logLine(Object sender, String inf, String inf2, String inf3, String inf4);
        void logLine(Object sender, String inf, Exception t);
        void logText(String inf);
        void logText(String inf, params Object[] parameters);
        void logDescr(String descr, String value);
        void logDescr(String descr, int value);
        void logDescr(String descr, long value);
        void logDescr(String descr, bool value);
        void logErr(String inf);
        void logErr(Exception t);
        void logErr(Object sender, String inf, Exception t);
        void logErr(Object sender, String inf, String inf2);
        void logTitle(Object sender, String title);
        #endregion
    }
}
