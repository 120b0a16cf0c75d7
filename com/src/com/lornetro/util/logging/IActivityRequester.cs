/*
 * Queries activity log records by level name, by method name or with neither, each taking a
 * maxResult, or through a CActivityRequestFilter. Each query returns a CActivityRequestReply, and
 * the requester is closed and can describe itself.
 */
using System;
using com.lornetro.tracecli;

namespace com.lornetro.util.logging
{
    public interface IActivityRequester: IDescriber, ITraceDescriber
    {
        #region Methodes
        CActivityRequestReply getLogLevelRecords(String levelName, int maxResult);
        void close();
        CActivityRequestReply getLogRecords(int maxResult);
        CActivityRequestReply getLogMethodRecords(String methodName, int maxResult);
        CActivityRequestReply getLogRecords(CActivityRequestFilter carf);
        #endregion
    }
}
