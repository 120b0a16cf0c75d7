using System;

namespace evtarix.x3.apptool.utils
{
    /// <summary>
    /// Levelled logger. Every level offers a variant that takes format arguments.
    /// </summary>
    public interface IXLogger
    {
        #region Methodes
        /// <summary>
        /// Opens a step. The next logEndStep closes it.
        /// </summary>
        void logBeginStep(String str, params Object[] obj);
        void logBuffer(String str);
        void logBuffer(String str, params Object[] obj);
        void logDebug(String str);
        void logDebug(String str, params Object[] obj);
        void logEndStep();
        void logError(String str);
        void logError(String str, params Object[] obj);
        void logError(Exception t);
        void logError(Exception t, String str);
        void logError(Exception t, String str, params Object[] obj);
        void logInfo(String str);
        void logInfo(String str, params Object[] obj);
        void logWarning(String str);
        void logWarning(String str, params Object[] obj);
        #endregion
    }
}
