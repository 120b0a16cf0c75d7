/*
 * Logger with info, warning, error, debug and buffer methods, each taking either a plain line or a
 * format with arguments. The error methods also accept an exception, alone or with a line or a
 * format. logBeginStep and logEndStep mark a step, and the begin call takes a format with
 * arguments.
 */
using System;

namespace evtarix.x3.apptool.utils
{
    public interface IXLogger
    {
        #region Methodes
        void logBeginStep(String aFormat, params Object[] aArgs);
        void logBuffer(String aLine);
        void logBuffer(String aFormat, params Object[] aArgs);
        void logDebug(String aLine);
        void logDebug(String aFormat, params Object[] aArgs);
        void logEndStep();
        void logError(String aLine);
        void logError(String aFormat, params Object[] aArgs);
        void logError(Exception e);
        void logError(Exception e, String aLine);
        void logError(Exception e, String aFormat, params Object[] aArgs);
        void logInfo(String aLine);
        void logInfo(String aFormat, params Object[] aArgs);
        void logWarning(String aLine);
        void logWarning(String aFormat, params Object[] aArgs);
        #endregion
    }
}
