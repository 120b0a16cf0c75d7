/*
 * Client connection whose received segments are of the binary kind; it switches its own tracing on
 * once the base constructor has stored host and port.
 */
namespace com.lornetro.x3.comm.protocol
{
	using ITracer = com.lornetro.tracecli.ITracer;
	
	public class CConnClientBinary : CConnClient
	{
		/// <summary>
		/// Binary connections are traced by default.
		/// </summary>
		public CConnClientBinary(ITracer aTracer, IConnConfig aConnConfig, string aHost, int aPort, string aConnectionUsage) : base(aTracer, ESegmentKind.SEGBIN, aConnConfig, aHost, aPort, aConnectionUsage)
		{
			setTraceThisConnectionOn();
		}
	}
}
