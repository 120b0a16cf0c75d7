/*
 * Buffers entries like MemoryTrace, then raises TraceWrited with the line Write received, already
 * stamped by Log, so listeners see each entry as it arrives.
 */
using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class MonitoredMemoryTrace : MemoryTrace, IMonitoredTrace
	{
		public event EventTraceWriteHandler TraceWrited;

		public MonitoredMemoryTrace() : base()
		{
		}

		protected override bool Write( string pstrMessage )
		{
			base.Write( pstrMessage );

			TraceWriteEventArgs e = new TraceWriteEventArgs( pstrMessage );	
				
			OnTraceWrited(e);

			return true;
		}

		protected virtual void OnTraceWrited(TraceWriteEventArgs e)
		{
			// With no handler attached nothing is raised.
			TraceWrited?.Invoke( this, e );
		}
	}
}
