/*
 * Measures elapsed time with System.nanoTime, records free heap memory at start and stop, and
 * formats both as text. A zero start time means not started and a zero stop time means still
 * running, so a running timer's duration is measured against the current time. An optional
 * reference time is subtracted so that start and stop are reported as offsets from that origin
 * rather than as raw nanoTime values.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.lornetro.util
{
	public class CXTimer : java.lang.Object
	{
		/// <summary>
		/// Records the stop time and free memory; the result is stop minus start, or 0 if start was
		/// never called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long stop()
		{
			this.pHeapStop = java.lang.Runtime.getRuntime().freeMemory();
			this.pStopNano = java.lang.System.nanoTime();
			return this.getDurationNs();
		}

		/// <summary>
		/// Unlike stop, it records no heap figure, so unless stop ran earlier, getHeapStop and
		/// getHeapDelta keep reading live free memory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string stopStrMs()
		{
			this.pStopNano = java.lang.System.nanoTime();
			return this.getDurationStrMs();
		}

		/// <summary>
		/// Before start this gives the description followed by [Not started]. Once started it gives
		/// [start offset]description[durationms], plus [stop offset ms] when stopped; each time is
		/// in zero-padded whole milliseconds from nanoSecToMsStr.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string descrToString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			string result;
			if (!this.isStarted())
			{
				result = stringBuilder.append(this.pDescr).append("[Not started]").toString();
			}
			else
			{
				stringBuilder.append('[').append(this.getStartAtMsStr()).append(']').append((this.pDescr != null) ? this.pDescr : "").append("[").append(this.getDurationStrMs()).append("ms]");
				if (this.isStopped())
				{
					stringBuilder.append("[").append(this.getStopAtMsStr()).append("ms]");
				}
				result = stringBuilder.toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimer()
		{
			this.pDescr = null;
			this.pTimeRefNano = 0L;
			this.pStartNano = 0L;
			this.pStopNano = 0L;
			this.pHeapStart = 0L;
			this.pHeapStop = 0L;
		}

		/// <summary>
		/// Returns the timer to not started. A reference time at or below zero is stored as 0, so
		/// start and stop offsets become raw nanoTime values.
		/// </summary>
		public virtual void reset(long aTimeRefNano)
		{
			this.pHeapStart = 0L;
			this.pHeapStop = 0L;
			this.pStartNano = 0L;
			this.pStopNano = 0L;
			this.pTimeRefNano = ((aTimeRefNano <= 0L) ? 0L : aTimeRefNano);
		}

		/// <summary>
		/// Clearing pStopNano lets a stopped timer start again. It returns this so the call can be
		/// chained, as in new CXTimer().start().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXTimer start()
		{
			this.pHeapStart = java.lang.Runtime.getRuntime().freeMemory();
			this.pStartNano = java.lang.System.nanoTime();
			this.pStopNano = 0L;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXTimer start(long aTimeRefNano)
		{
			this.pTimeRefNano = ((aTimeRefNano <= 0L) ? 0L : aTimeRefNano);
			this.start();
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimer(long aTimeRefNano) : this(null, aTimeRefNano, false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimer(string aDescr, long aTimeRefNano) : this(aDescr, aTimeRefNano, false)
		{
		}

		/// <summary>
		/// A timer with no time reference, started at once when aStart is true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimer(string aDescr, bool aStart) : this(aDescr, 0L, aStart)
		{
		}

		/// <summary>
		/// Fields are zeroed first; reset then zeroes the counters again and clamps the reference
		/// time before the optional start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimer(string aDescr, long aTimeRefNano, bool aStart)
		{
			this.pDescr = null;
			this.pTimeRefNano = 0L;
			this.pStartNano = 0L;
			this.pStopNano = 0L;
			this.pHeapStart = 0L;
			this.pHeapStop = 0L;
			this.pDescr = aDescr;
			this.reset(aTimeRefNano);
			if (aStart)
			{
				this.start();
			}
		}

		public virtual string getDescr()
		{
			return this.pDescr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getStartAtSecStr()
		{
			return CXTimer.nanoSecToSecStr(this.getStartAtNano());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getStopAtSecStr()
		{
			return CXTimer.nanoSecToSecStr(this.getStopAtNano());
		}

		/// <summary>
		/// Offset of the start from the reference time; on a timer never started this equals minus
		/// the reference time.
		/// </summary>
		public virtual long getStartAtNano()
		{
			return this.pStartNano - this.pTimeRefNano;
		}

		public virtual long getStopAtNano()
		{
			return this.pStopNano - this.pTimeRefNano;
		}

		/// <summary>
		/// 0 before start; while running it is now minus start, after stop it is stop minus start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getDurationNs()
		{
			long result;
			if (this.pStartNano == 0L)
			{
				result = 0L;
			}
			else
			{
				long stopNano = (this.pStopNano <= 0L) ? java.lang.System.nanoTime() : this.pStopNano;
				result = stopNano - this.pStartNano;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDurationStrMs()
		{
			return CXTimer.nanoSecToMsStr(this.getDurationNs());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCounting()
		{
			return this.isStarted() && !this.isStopped();
		}

		public virtual bool isStopped()
		{
			return this.pStopNano > 0L;
		}

		public virtual bool isStarted()
		{
			return this.pStartNano > 0L;
		}

		/// <summary>
		/// Truncates to whole milliseconds and pads to six digits: 1,234,567,890 ns gives
		/// 1234.56789, then 1234, then 001234.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string nanoSecToMsStr(long aNanoSec)
		{
			java.lang.Double val = new java.lang.Double((double)aNanoSec / 1000000.0);
			return java.lang.String.format("%06d", new object[]
			{
				java.lang.Long.valueOf(val.longValue())
			});
		}

		/// <summary>
		/// Seconds with three rounded decimals in a field six wide: 1,234,567,890 ns gives "
		/// 1.235".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string nanoSecToSecStr(long aNanoSec)
		{
			java.lang.Double val = new java.lang.Double((double)aNanoSec / 1E+09);
			return java.lang.String.format("%6.3f", new object[]
			{
				val
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getStartAtMsStr()
		{
			return CXTimer.nanoSecToMsStr(this.getStartAtNano());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getStopAtMsStr()
		{
			return CXTimer.nanoSecToMsStr(this.getStopAtNano());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getHeapStart()
		{
			return CXTimer.heapSizeToStr(this.pHeapStart);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getHeapStop()
		{
			return CXTimer.heapSizeToStr((this.pHeapStop != 0L) ? this.pHeapStop : java.lang.Runtime.getRuntime().freeMemory());
		}

		/// <summary>
		/// Free memory at stop (or now, if not stopped) minus free memory at start, so the figure
		/// is negative when free memory shrank.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getHeapDelta()
		{
			return CXTimer.heapSizeToStr(((this.pHeapStop != 0L) ? this.pHeapStop : java.lang.Runtime.getRuntime().freeMemory()) - this.pHeapStart);
		}

		/// <summary>
		/// A whole number with the default locale's grouping separators, at least three characters
		/// wide: 1048576 gives 1,048,576 in an English locale.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string heapSizeToStr(long aHeapSize)
		{
			return java.lang.String.format("%,3.0f", new object[]
			{
				new java.lang.Double((double)aHeapSize)
			});
		}

		/// <summary>
		/// Format and label constants matching the literals used inside the formatting methods
		/// above.
		/// </summary>
		public const string FMT_MILI_SEC = "%06d";

		public const string FMT_MICRO_SEC = "%6.3f";

		public const string FMT_HEAP_SIZE = "%,3.0f";

		public const string DESCR_NS = "[Not started]";

		public const string DESCR_EL = "[";

		public const string DESCR_MS = "ms]";

		public const string DESCR_SEP = "[";

		private string pDescr;

		/// <summary>
		/// Origin subtracted from start and stop in the ...At methods; kept at zero or above.
		/// </summary>
		private long pTimeRefNano;

		/// <summary>
		/// Raw nanoTime at start; 0 means not started.
		/// </summary>
		private long pStartNano;

		/// <summary>
		/// Raw nanoTime at stop; 0 means not stopped, and getDurationNs then uses the current time.
		/// </summary>
		private long pStopNano;

		private long pHeapStart;

		private long pHeapStop;

	}
}
