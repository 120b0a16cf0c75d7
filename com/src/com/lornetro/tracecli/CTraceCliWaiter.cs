/*
 * Receives a waited-for reply string through storeWaitedReply.
 */
namespace com.lornetro.tracecli
{
	internal interface CTraceCliWaiter
	{
		void storeWaitedReply(string aReply);
	}
}
