/*
 * Base tracer whose many trace overloads all end in the abstract trace(object, int, string) that
 * subclasses implement. Builder and buffer arguments are turned into strings, and the level
 * defaults to 1. Exceptions are sent at level 0, with the exception's description after the
 * message. Every level check goes through traceLevelFilter, which here reflects only the
 * synchronized sys-out switch. The class also offers a reusable prefix builder, a millisecond
 * timer and a raw standard-output writer for subclasses.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.tracecli
{
	public abstract class CAbstractTracer : ITracer
	{
		/// <summary>
		/// Scratch buffer rebuilt on each buildPrefix call, which is synchronized so concurrent
		/// callers cannot interleave their prefixes.
		/// </summary>
		internal CTraceBuffer pPrefix;

		/// <summary>
		/// Holds the start time in milliseconds while pTimerOn is true, and the elapsed
		/// milliseconds after stopTimer.
		/// </summary>
		private double pTimer;

		private bool pTimerOn;

		private bool pTraceSysOutOn;

		private const string TENZEROSTRING = "0000000000";

		internal const string EMPTY = "";

		public abstract void trace(object obj, int i, string str);

		/// <summary>
		/// aLevel is ignored, so every isTrace...On check returns the same value unless a subclass
		/// overrides this.
		/// </summary>
		public virtual bool traceLevelFilter(int aLevel)
		{
			return pTraceSysOutOn;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void setTraceSysOutOn(bool aTraceSysOutOn)
		{
			pTraceSysOutOn = aTraceSysOutOn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, string aS, Exception e)
		{
			// A newline separates the message from the exception description, and the result is
			// traced at level 0.
			CTraceBuffer buffer = new CTraceBuffer(512).append(aS).append('\n').appendThrowableDescr(e);
			trace(aObj, 0, buffer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, int aLevel, CTraceBuffer aTB)
		{
			trace(aObj, aLevel, aTB.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CAbstractTracer()
		{
			pPrefix = new CTraceBuffer(128);
			pTimer = 0.0;
			pTimerOn = false;
			pTraceSysOutOn = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		internal virtual byte[] buildPrefix(object aObject, int aGravite)
		{
			// Rebuilds the prefix as time, '|', level, '|', class name and a tab; level 5 gives
			// time|5|class name followed by a tab.
			pPrefix.delete();
			pPrefix.appendDateMMSSmmm();
			pPrefix.append('|');
			pPrefix.append(aGravite);
			pPrefix.append('|');
			pPrefix.appendClassName(aObject);
			pPrefix.append('\t');
			return pPrefix.getBytes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string formatNum(int aValue, int aLong)
		{
			// Pads with ten zeros, then keeps the last aLong characters: formatNum(42, 4) gives
			// "000000000042", then "0042"; formatNum(12345, 3) gives "345".
			string digits = java.lang.String.valueOf(aValue);
			if (java.lang.String.instancehelper_length(digits) < aLong)
			{
				digits = new java.lang.StringBuilder(20).append(TENZEROSTRING).append(digits).toString();
			}
			if (java.lang.String.instancehelper_length(digits) > aLong)
			{
				digits = java.lang.String.instancehelper_substring(digits, java.lang.String.instancehelper_length(digits) - aLong);
			}
			return digits;
		}

		public virtual double getDuration()
		{
			if (!pTimerOn)
			{
				return pTimer;
			}
			// While the timer runs there is no completed duration, so -1 is returned.
			return -1.0;
		}

		public virtual int getLevel()
		{
			return 10;
		}

		public virtual bool hasTraceCli()
		{
			return false;
		}

		public virtual CTraceCli getTraceCli()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool isTraceSysOutOn()
		{
			return pTraceSysOutOn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceBufferOn()
		{
			return traceLevelFilter(10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceCallsOn()
		{
			return traceLevelFilter(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceDebugOn()
		{
			return traceLevelFilter(9);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceParametersOn()
		{
			return traceLevelFilter(5);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer popTraceBuffer()
		{
			// Each call gives a fresh buffer and pushTraceBuffer discards its argument, so no
			// buffers are pooled here.
			return new CTraceBuffer(512);
		}

		public virtual void pushTraceBuffer(CTraceBuffer aTraceBuffer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTraceSysOutOff()
		{
			setTraceSysOutOn(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTraceSysOutOn()
		{
			setTraceSysOutOn(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double startTimer()
		{
			// Starting again while running returns -1 and keeps the original start time.
			if (!pTimerOn)
			{
				pTimer = (double)(double)java.lang.System.currentTimeMillis();
				pTimerOn = true;
				return pTimer;
			}
			return -1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double stopTimer()
		{
			if (pTimerOn)
			{
				// Replaces the start time with the elapsed time: started at 1000 and stopped at
				// 1250 gives 250.
				pTimer = (double)(java.lang.System.currentTimeMillis() - pTimer);
				pTimerOn = false;
				return pTimer;
			}
			return -1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, CTraceBuffer aTB, Exception e)
		{
			trace(aObj, aTB.toString(), e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, int aLevel, java.lang.StringBuilder aSB)
		{
			trace(aObj, aLevel, aSB.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, string aS)
		{
			trace(aObj, 1, aS);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, java.lang.StringBuilder aSB)
		{
			trace(aObj, 1, aSB.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, java.lang.StringBuilder aSB, Exception e)
		{
			trace(aObj, aSB.toString(), e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, Exception e)
		{
			// An exception without a message is traced with an empty text before its description.
			trace(aObj, "", e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(string aS)
		{
			trace(null, 1, aS);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(java.lang.StringBuilder aSB)
		{
			trace(null, 1, aSB.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool traceInSysOut(byte[] aPrefix, byte[] aLine)
		{
			// Prefix and line are written as raw bytes, followed by a newline.
			java.lang.System.@out.write(aPrefix, 0, aPrefix.Length);
			java.lang.System.@out.write(aLine, 0, aLine.Length);
			java.lang.System.@out.print('\n');
			return true;
		}

		public virtual bool traceModuleFilter(string aModuleName)
		{
			// Every module name passes.
			return true;
		}
	}
}
