/*
 * Contract for a leveled trace sink: an integer level, a Log call with explicit level, and
 * per-severity shortcuts returning bool.
 */
using System;

namespace BeldeLix.Console.Traces
{
    public interface ITrace
    {
        int GetLevel();
        void SetLevel(int nLevel);
        bool Log(int nLevel, object strMessage);
        bool Debug(object objMessage);
        bool Info(object objMessage);
        bool Warning(object objMessage);
        bool Error(object objMessage);
        bool Fatal(object objMessage);
        string GetTraceType();
    }
}
