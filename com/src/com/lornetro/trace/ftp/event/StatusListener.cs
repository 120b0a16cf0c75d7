/*
 * Java EventListener that receives each StatusEvent through statusReceived.
 */
using IKVM.Attributes;
using java.util;

namespace com.lornetro.trace.ftp.@event
{
	[Implements(new string[] { "java.util.EventListener" })]
	public interface StatusListener : EventListener
	{
		void statusReceived(StatusEvent se);
	}
}
