namespace com.lornetro.x3.comm.util {
	using com.lornetro.util;
	using IKVM.Attributes;

	/// <summary>
	/// Receives action throughput statistics: totals, rates and the peak per second.
	/// </summary>
	public interface IActionsInfos {
		void setNbActions(long l);

		void setDurationSecs(int i);

		void setNbActionsPerSec(long l);

		void setNbActionsLastSec(long l);

		void setPeakNbActionsInSec(long l);
	}

}
