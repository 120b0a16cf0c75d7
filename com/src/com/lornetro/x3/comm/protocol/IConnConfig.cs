/*
 * Configuration contract for connection sleep timings, read-segment duration and tolerance of
 * segment length errors, also describable through IDescriber and ITraceDescriber. Each string
 * constant is a key name with a matching default below it; for example, X3CLI_SLEEP_ONERR pairs
 * with X3CLI_DEFAULT_SLEEPDURATION_ONERR at 5f. Each getter returns one such setting. The sleep
 * settings are floats, while the read-segment duration and the error counts are ints.
 */
using IKVM.Attributes;

using com.lornetro.tracecli;
using com.lornetro.util;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public interface IConnConfig : IDescriber, ITraceDescriber
	{
		public const string X3CLI_SLEEP_NOSEG = "x3cli.sleep.no.segment";

		public const string X3CLI_SLEEP_ONERR = "x3cli.sleep.on.error";

		public const string X3CLI_SLEEP_MINI = "x3cli.sleep.mini";

		public const string X3CLI_MAX_READSEG_DURATION = "x3cli.max.readseg.duration";

		public const string X3CLI_NB_TOLERATED_LENERR = "x3cli.nb.tolerated.seg.length.error";

		public const string X3CLI_MAX_CYCLE_ACCEPTED_LENERR = "x3cli.max.cycle.accepted.seg.length.error";

		public const float X3CLI_DEFAULT_SLEEPDURATION_NOSEG = 1f;

		public const float X3CLI_DEFAULT_SLEEPDURATION_ONERR = 5f;

		public const float X3CLI_DEFAULT_SLEEPDURATION_MINI = 0.2f;

		public const int X3CLI_DEFAULT_MAX_READSEG_DURATION = 60000;

		public const int X3CLI_DEFAULT_NB_TOLERATED_LENERR = 120;

		public const int X3CLI_DEFAULT_MAX_CYCLE_ACCEPTED_LENERR = 10;

		// __Fields repeats every constant in a nested class hidden from the Java view. Its string
		// and number values are separate literals, so a change to a value in the interface needs
		// the same change here; only NULLCONFIG is copied from the interface's own field.
		[IKVM.Attributes.HideFromJavaAttribute]
		public static class __Fields
		{
			public readonly static global::com.lornetro.x3.comm.protocol.IConnConfig NULLCONFIG = global::com.lornetro.x3.comm.protocol.IConnConfig.NULLCONFIG;

			public const string X3CLI_SLEEP_NOSEG = "x3cli.sleep.no.segment";

			public const string X3CLI_SLEEP_ONERR = "x3cli.sleep.on.error";

			public const string X3CLI_SLEEP_MINI = "x3cli.sleep.mini";

			public const string X3CLI_MAX_READSEG_DURATION = "x3cli.max.readseg.duration";

			public const string X3CLI_NB_TOLERATED_LENERR = "x3cli.nb.tolerated.seg.length.error";

			public const string X3CLI_MAX_CYCLE_ACCEPTED_LENERR = "x3cli.max.cycle.accepted.seg.length.error";

			public const float X3CLI_DEFAULT_SLEEPDURATION_NOSEG = 1f;

			public const float X3CLI_DEFAULT_SLEEPDURATION_ONERR = 5f;

			public const float X3CLI_DEFAULT_SLEEPDURATION_MINI = 0.2f;

			public const int X3CLI_DEFAULT_MAX_READSEG_DURATION = 60000;

			public const int X3CLI_DEFAULT_NB_TOLERATED_LENERR = 120;

			public const int X3CLI_DEFAULT_MAX_CYCLE_ACCEPTED_LENERR = 10;
		}

		public static readonly IConnConfig NULLCONFIG;

		int getConfigProtocolNum();

		float getSleepDurationMini();

		float getSleepDurationNoSeg();

		float getSleepDurationOnErr();

		int getReadSegDuration();

		int getMaxCycleAcceptedLengthErr();

		int getNbToleratedLengthErr();
	}
}
