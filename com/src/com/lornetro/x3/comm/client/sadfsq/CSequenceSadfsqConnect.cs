/*
 * Sequence that adds no orders of its own and relies entirely on the inherited order handling,
 * reporting activity as the label "Connect" at a fixed 100 percent.
 */
#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.sadfsq
{
	using ITracer = com.lornetro.tracecli.ITracer;
	using ICommClient = com.lornetro.x3.comm.util.ICommClient;
	using ISegmentSender = com.lornetro.x3.comm.protocol.ISegmentSender;

	/// <summary>
	/// The sadfsq connect sequence.
	/// </summary>
	public class CSequenceSadfsqConnect : CSequenceSadfsq
	{
		internal CSequenceSadfsqConnect(ITracer aTracer, ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, ISadfsqActivityListner aActivityListner) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, aActivityListner)
		{
		}

		internal override string getActivityLib()
		{
			// callActivityListner passes this label with getPercent() to the listener, only when
			// one is set.
			return "Connect";
		}

		internal override int getPercent()
		{
			// A constant, so a listener never sees partial progress for this sequence.
			return 100;
		}
	}

}
