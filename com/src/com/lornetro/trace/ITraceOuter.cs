namespace com.lornetro.trace
{
	/// <summary>
	/// Target that receives trace lines and text.
	/// </summary>
	public interface ITraceOuter
	{
		void addLine(int i, string str);

		void addLineObj(object obj, int i, string str);

		void addText(int i, string str);

		void clear();
	}
}
