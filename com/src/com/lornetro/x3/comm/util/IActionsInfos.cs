/*
 * Declares setters for action statistics: a total count, a duration in seconds, a per-second rate,
 * the count in the last second and a per-second peak.
 */
namespace com.lornetro.x3.comm.util {
	using com.lornetro.util;
	using IKVM.Attributes;

	public interface IActionsInfos {
		void setNbActions(long aNbActions);

		void setDurationSecs(int aDurationSecs);

		void setNbActionsPerSec(long aNbActionsPerSec);

		void setNbActionsLastSec(long aNbActionsLastSec);

		void setPeakNbActionsInSec(long aPeakNbActionsInSec);
	}

}
