/*
 * Adds a description to a CTraceBuffer and returns a buffer.
 */
namespace com.lornetro.tracecli
{
	public interface ITraceDescriber
	{
		CTraceBuffer addDescrInTB(CTraceBuffer ctb);
	}
}
