/*
 * AdxWhat service registered under EServiceKind.ADXWHAT. Unlike the launch service, it opens no
 * port of its own, so starting and ending it only write trace entries. Launch requests reach it
 * through launchSession, which counts the new session and traces the count.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;

using System.Runtime.CompilerServices;

using java.lang;
using java.net;

using IKVM.Attributes;

using ikvm.lang;

namespace com.lornetro.x3.comm.server.adxwhat
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CAdxWhatService : CService, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal const int KDEFAULT_PORT = 16160;

		internal const string LIB_METHOD_LAS = "launchLornetroSession";

		internal const string LIB_NBCALLS = "nbCalls";

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public CAdxWhatService(ITracer aTracer, CX3Runtime aServices)
			: base(aTracer, aServices, EServiceKind.ADXWHAT)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void startService()
		{
			// Nothing is started besides this trace entry.
			traceStartService();
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void endService()
		{
			traceEndService();
		}

		[LineNumberTable(42)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void destroySession(string aId)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 98, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override void launchSession(Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
			// Counts the session with addOneSession and passes the value it returns to the launch
			// trace.
			tracelaunchSession(addOneSession());
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 162, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Adds nothing beyond the base description, and addDescrInTB below does the same for
			// trace buffers.
			base.addDescrInSB(aSB);
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 98, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			return aTB;
		}
	}
}
