/*
 * Java EventListener notified through remoteFileListReceived with each RemoteFileListEvent.
 */
using IKVM.Attributes;
using java.util;

namespace com.lornetro.trace.ftp.@event
{
	[Implements(new string[] { "java.util.EventListener" })]
	public interface RemoteFileListListener : EventListener
	{
		void remoteFileListReceived(RemoteFileListEvent rfle);
	}
}
