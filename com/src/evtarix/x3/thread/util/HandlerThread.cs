namespace evtarix.x3.thread.util
{
	/// <summary>
	/// Annotation: the method handles the thread requests whose method name is name().
	/// </summary>
	public interface HandlerThread
	{
		string name();
	}
}
