/*
 * Declares how a CSegmentAction is executed and how a run error is reported, and also requires the
 * describer and trace-describer contracts. Each operation has an obsolete form and a current form
 * that also takes a CTraceTimer; the current error form takes the failing CSegmentAction as well.
 */
using System;
namespace com.lornetro.x3.comm.server.lornetro {
	using ITracer = com.lornetro.tracecli.ITracer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using com.lornetro.util;
	using com.lornetro.x3.comm.protocol;
	using DeprecatedAttribute = java.lang.DeprecatedAttribute;
	using IKVM.Attributes;

	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public interface IActionRunner : IDescriber, ITraceDescriber {
		// Marked obsolete for both .NET and Java; use the overload that takes a CTraceTimer
		// instead.
		[Throws(new string[] { "java.lang.Exception" }), Obsolete, DeprecatedAttribute]
		bool execAction(CSegmentAction csa);

		[Obsolete, DeprecatedAttribute]
		void execOnRunError(Exception t);

		void execOnRunError(Exception t, CTraceTimer ctt, CSegmentAction csa);

		[Throws(new string[] { "java.lang.Exception" })]
		bool execAction(CSegmentAction csa, CTraceTimer ctt);
	}

}
