/*
 * Timer with reset, start and stop, reporting its duration as a double.
 */
namespace com.lornetro.tracecli
{
	public interface ITraceTimer
	{
		void reset();

		void start();

		void stop();

		double getDuration();
	}
}
