/*
 * Java EventListener that receives each CommandEvent through commandPerformed.
 */
using IKVM.Attributes;
using java.util;

namespace com.lornetro.trace.ftp.@event
{
	[Implements(new string[] { "java.util.EventListener" })]
	public interface CommandListener : EventListener
	{
		void commandPerformed(CommandEvent ce);
	}
}
