/*
 * Supplies an ITracer that does nothing: every trace overload discards its input, every switch and
 * filter query reports false, the level is 0 and no trace CLI is returned. The only live state is
 * a millisecond timer held in pTimer and pTimerOn, which startTimer, stopTimer and getDuration
 * share, so a caller must start before it stops. Callers reach one shared instance through
 * getInstance, so all of them also share that one timer.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using Exception = System.Exception;
using Object = java.lang.Object;

namespace com.lornetro.tracecli
{
	[Implements(new string[] { "com.lornetro.tracecli.ITracer" })]
	[Modifiers(Modifiers.Public | Modifiers.Final)]
	public sealed class CTracerNull : Object, ITracer
	{
		[LineNumberTable(39)]
		public static ITracer getInstance()
		{
			return CTracerNull.sTracerNull;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 162, 233, 53, 205, 232, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTracerNull()
		{
			this.pTimer = 0.0;
			this.pTimerOn = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 137, 168
		})]
		public double getDuration()
		{
			// While the timer runs this returns -1; otherwise pTimer holds 0 before any start, or
			// the elapsed milliseconds of the last start and stop pair.
			if (!this.pTimerOn)
			{
				return this.pTimer;
			}
			return -1.0;
		}

		[LineNumberTable(75)]
		public bool isTraceBufferOn()
		{
			return false;
		}

		[LineNumberTable(82)]
		public bool hasTraceCli()
		{
			return false;
		}

		[LineNumberTable(91)]
		public int getLevel()
		{
			return 0;
		}

		[LineNumberTable(98)]
		public CTraceCli getTraceCli()
		{
			return null;
		}

		[LineNumberTable(106)]
		public bool isTraceCallsOn()
		{
			return false;
		}

		[LineNumberTable(114)]
		public bool isTraceDebugOn()
		{
			return false;
		}

		[LineNumberTable(122)]
		public bool isTraceParametersOn()
		{
			return false;
		}

		[LineNumberTable(30)]
		static CTracerNull()
		{
			CTracerNull.sTracerNull = new CTracerNull();
		}

		[LineNumberTable(132)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceBuffer popTraceBuffer()
		{
			// A new buffer of size 512 is built on each call and never kept; pushTraceBuffer below
			// drops whatever it is given.
			return new CTraceBuffer(512);
		}

		[LineNumberTable(142)]
		public void pushTraceBuffer(CTraceBuffer aTraceBuffer)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 130, 137, 110, 104, 168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double startTimer()
		{
			if (!this.pTimerOn)
			{
				// pTimer first holds the absolute start time in milliseconds, and stopTimer later
				// turns it into an elapsed time. A second start while running returns -1 and keeps
				// the first start time.
				this.pTimer = (double)java.lang.System.currentTimeMillis();
				this.pTimerOn = true;
				return this.pTimer;
			}
			return -1.0;
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 130, 137, 117, 104, 168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double stopTimer()
		{
			if (this.pTimerOn)
			{
				// Example: a start at 1000 and a stop at 1250 leave pTimer at 250, which
				// getDuration then returns until the next start. A stop without a running timer
				// returns -1 and changes nothing.
				this.pTimer = (double)(java.lang.System.currentTimeMillis() - this.pTimer);
				this.pTimerOn = false;
				return this.pTimer;
			}
			return -1.0;
		}

		[LineNumberTable(183)]
		public void trace(object aObj, CTraceBuffer aTB, Exception e)
		{
		}

		[LineNumberTable(192)]
		public void trace(object aObj, int aLevel, CTraceBuffer aST)
		{
		}

		[LineNumberTable(201)]
		public void trace(object aObj, int aLevel, string aS)
		{
		}

		[LineNumberTable(210)]
		public void trace(object aObj, int aLevel, StringBuilder aSB)
		{
		}

		[LineNumberTable(219)]
		public void trace(object aObj, string aS)
		{
		}

		[LineNumberTable(228)]
		public void trace(object aObj, string aS, Exception e)
		{
		}

		[LineNumberTable(237)]
		public void trace(object aObj, StringBuilder aSB)
		{
		}

		[LineNumberTable(246)]
		public void trace(object aObj, StringBuilder aSB, Exception e)
		{
		}

		[LineNumberTable(255)]
		public void trace(object aObj, Exception e)
		{
		}

		[LineNumberTable(264)]
		public void trace(string aS)
		{
		}

		[LineNumberTable(273)]
		public void trace(StringBuilder aSB)
		{
		}

		[LineNumberTable(281)]
		public bool traceLevelFilter(int aLevel)
		{
			// No level and no module ever passes either filter.
			return false;
		}

		[LineNumberTable(290)]
		public bool traceModuleFilter(string aModuleName)
		{
			return false;
		}

		private static CTracerNull sTracerNull;

		private double pTimer;

		private bool pTimerOn;
	}
}
