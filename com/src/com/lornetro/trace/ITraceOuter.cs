/*
 * Receives trace lines or text at a severity, optionally tied to an object, and can clear them.
 */
namespace com.lornetro.trace
{
	public interface ITraceOuter
	{
		void addLine(int aGravite, string aLine);

		void addLineObj(object aObject, int aGravite, string aLine);

		void addText(int aGravite, string aText);

		void clear();
	}
}
