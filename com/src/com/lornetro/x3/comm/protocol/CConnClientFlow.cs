/*
 * Client connection whose segments are of kind SEGFLOW, with per-connection tracing switched off
 * when it is created.
 */
namespace com.lornetro.x3.comm.protocol
{
	using ITracer = com.lornetro.tracecli.ITracer;
	
	public class CConnClientFlow : CConnClient
	{
		public CConnClientFlow(ITracer aTracer, IConnConfig aConnConfig, string aHost, int aPort, string aConnectionUsage) : base(aTracer, ESegmentKind.SEGFLOW, aConnConfig, aHost, aPort, aConnectionUsage)
		{
			setTraceThisConnectionOff();
		}
	}
}
