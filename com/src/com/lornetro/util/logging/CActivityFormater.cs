/*
 * Base for the activity log formatters. It keeps one shared StringBuilder that subclasses clear
 * and refill on each record, plus a nanosecond clock measured from a start point. When more than a
 * day has elapsed on that clock, the start point is reset.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	public abstract class CActivityFormater : java.util.logging.Formatter
	{
		internal const char SEP_LINE = '\n';
		internal const char SEP_TIME = ':';
		internal const char SEP_DATE = '/';
		internal const char SEP_MILLI = '.';
		internal const char REPLACE_COLUMN = '_';
		/// <summary>
		/// One day in nanoseconds: 86,400 s × 1,000,000,000 = 86,400,000,000,000.
		/// </summary>
		private const long DAY = 86400000000000L;
		private const int LENGTH_NANO = 14;
		/// <summary>
		/// Reused by each format call of a subclass, which is why those calls are synchronized.
		/// </summary>
		internal java.lang.StringBuilder pSB;
		private long pStartTime;
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initStartTime()
		{
			this.pStartTime = java.lang.System.nanoTime();
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			104,
			138,
			103,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long getMaximizedNanos()
		{
			// Once the elapsed time passes one day, the start point is reset, so the value
			// returned is the time since the new start.
			long num = this.getNanos();
			if (num > this.getNanosInDay())
			{
				this.initStartTime();
				num = this.getNanos();
			}
			return num;
		}

		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long getNanos()
		{
			return java.lang.System.nanoTime() - this.pStartTime;
		}

		[LineNumberTable(97)]
		private long getNanosInDay()
		{
			return 86400000000000L;
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			233,
			51,
			236,
			70,
			233,
			72,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CActivityFormater()
		{
			this.pSB = new java.lang.StringBuilder();
			this.pStartTime = 0L;
			this.initStartTime();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(67)]
		internal virtual string getFormatedNanoSecs()
		{
			// Padded to 14 digits; one day in nanoseconds, 86400000000000, has exactly 14 digits.
			return CStringFacilities.padNumString(this.getMaximizedNanos(), 14);
		}
	}
}
