/*
 * Static entry points that turn a method name and up to two id/value pairs into one trace record
 * for an ITracer. Every overload funnels into the eight-argument trace. That method checks the
 * tracer's level filter, borrows a CTraceBuffer with popTraceBuffer, fills it, hands it to the
 * tracer and returns it with pushTraceBuffer. Overloads without a level use level 1, and long or
 * bool values become text through java String.valueOf before reaching that core.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.tracecli
{
	public class CTracer : object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, string aValue, string aId2, string aValue2)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, aValue, aId2, aValue2, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, string aValue, string aId2, string aValue2, int aLevel)
		{
			// The filter is checked before any buffer is taken, so a rejected level does no
			// further work.
			if (aTracer.traceLevelFilter(aLevel))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethod);
				// A null id drops its whole pair, but a non-null id with a null value is still
				// appended, as a one-element array holding null.
				if (aId != null)
				{
					cTraceBuffer.appendDescr(aId, new string[]
					{
						aValue
					});
				}
				if (aId2 != null)
				{
					cTraceBuffer.appendDescr(aId2, new string[]
					{
						aValue2
					});
				}
				aTracer.trace(aObj, aLevel, cTraceBuffer);
				// pushTraceBuffer comes after trace, so the buffer is handed back only once its
				// contents have been passed on.
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTracer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod)
		{
			// Both ids are null, so only the method name is written, at level 1 through the
			// seven-argument form.
			CTracer.trace(aTracer, aObj, aMethod, null, null, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, int aLevel)
		{
			CTracer.trace(aTracer, aObj, aMethod, null, null, null, null, aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, string aValue)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, aValue, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, long aValue)
		{
			// For example, aValue 42 becomes the text "42" and false becomes "false" before the
			// pair is appended.
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, bool aValue)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, string aValue, int aLevel)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, aValue, null, null, aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, long aValue, int aLevel)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), null, null, aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, bool aValue, int aLevel)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), null, null, aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, long aValue, string aId2, string aValue2)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), aId2, aValue2, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void trace(ITracer aTracer, object aObj, string aMethod, string aId, bool aValue, string aId2, string aValue2)
		{
			CTracer.trace(aTracer, aObj, aMethod, aId, global::java.lang.String.valueOf(aValue), aId2, aValue2, 1);
		}
	}
}
