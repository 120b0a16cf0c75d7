/*
 * Host callbacks to stop the trace service and report merger-file opening.
 */
namespace com.lornetro.trace
{
	public interface ITraceSrvHost
	{
		void stopService();

		void listenOpenMergerFile(CTraceMergerFile ctmf, bool b);
	}
}
