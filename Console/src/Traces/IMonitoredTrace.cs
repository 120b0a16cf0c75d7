/*
 * Trace contract that also raises TraceWrited, so subscribers observe trace writes.
 */
using System;

namespace BeldeLix.Console.Traces
{
        public interface IMonitoredTrace : ITrace
        {
            event EventTraceWriteHandler TraceWrited;                                     // Definition of the event
        }
}
