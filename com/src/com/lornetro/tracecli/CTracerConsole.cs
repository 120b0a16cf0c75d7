/*
 * Turns sysout tracing on at construction, then writes each line to standard output with a prefix
 * built from object and level, but only while sysout stays on.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.tracecli
{
	public class CTracerConsole : CAbstractTracer, ITracer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTracerConsole()
		{
			this.setTraceSysOutOn();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void trace(object aObj, int aLevel, string aS)
		{
			if (this.isTraceSysOutOn())
			{
				this.traceInSysOut(this.buildPrefix(aObj, aLevel), global::java.lang.String.instancehelper_getBytes(aS));
			}
		}
	}
}
