/*
 * Java EventListener notified through localFileListReceived with each LocalFileListEvent.
 */
using IKVM.Attributes;
using java.util;

namespace com.lornetro.trace.ftp.@event
{
	[Implements(new string[] { "java.util.EventListener" })]
	public interface LocalFileListListener : EventListener
	{
		void localFileListReceived(LocalFileListEvent lfle);
	}
}
