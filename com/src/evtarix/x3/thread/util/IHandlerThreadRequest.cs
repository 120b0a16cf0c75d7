/*
 * Request that names a handler object, a method name and parameters, and invokes a given reflected
 * Method.
 */
using System;

namespace evtarix.x3.thread.util
{
    public interface IHandlerThreadRequest
    {
        #region Methodes
        Object getHandlerObject();
        String getMethod();
        Object[] getParameter();
        Object invokeMethod(java.lang.reflect.Method m);
        #endregion
    }
}
