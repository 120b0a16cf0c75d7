using System;

namespace BeldeLix.Console.Traces
{
    /// <summary>
    /// Subscribers to IMonitoredTrace.TraceWrited must match this sender/argument signature.
    /// </summary>
    public delegate void EventTraceWriteHandler(object sender, TraceWriteEventArgs arg);                              // Delegate of the event handler/delegate
}
