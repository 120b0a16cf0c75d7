/*
 * A history work item tagged "correction", built from either an existing DOM element or a UTF-8
 * file, with the base class doing the work.
 */
using java.lang;

namespace evtarix.x3.history
{
	public class CHistoryCorrection : CHistoryWork
	{
		public const string TAG_CORRECTION = "correction";

		internal CHistoryCorrection(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.CXFileDir aTargetDir, org.w3c.dom.Element aElmt)
			: base(aTracer, aTargetDir, aElmt)
		{
		}

		internal CHistoryCorrection(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.CXFileUtf8 aFile)
			: base(aTracer, aFile, "correction")
		{
		}

		internal override string getWorkElmtName()
		{
			return "correction";
		}
	}
}
