/*
 * Base log contract that writes strings, formatted strings or exceptions, and brackets work
 * between logBeginStep and logEndStep, which returns a String.
 */
using System;

namespace com.lornetro.util
{
    public interface IXLogBase
    {
        #region Methodes
        void logWrite(String str, params Object[] obj);
        void logBeginStep(String componentNameTraceWrite);
        String logEndStep();
        void logWrite(String str);
        void logWrite(Exception t);
        #endregion
    }
}
