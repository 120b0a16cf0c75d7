/*
 * Runs the action whose server id is built from 1077. It traces the start of the step, then asks
 * its session to remove itself, and reports success. The timed overload ignores the timer and
 * calls the single-argument form.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;


namespace com.lornetro.x3.comm.server.lornetro
{
	public class CRunnerAckTerm : CRunnerAction
	{
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			117
		})]
		internal CRunnerAckTerm(ITracer aTracer, CSession aLornetroSession) : base(aTracer, aLornetroSession, CRunnerAction.buildId(1077))
		{
			
		}
		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			136,
			140
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public override bool execAction(CSegmentAction aSegmentAction)
		{
			base.traceExecAction(aSegmentAction);
			// Any exception thrown here leaves through run() in the base class, which passes it to
			// execOnRunError.
			this.pLornetroSession.removeMe();
			return true;
		}
		
		[LineNumberTable(42)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public override bool execAction(CSegmentAction aSegmentAction, CTraceTimer aTimeTotal)
		{
			return this.execAction(aSegmentAction);
		}
	}
}
