/*
 * Holds one numbered connection of a tester pool. The constructor opens a trace channel named
 * after the index, builds a client on that channel and connects it. dispose sends a disconnect
 * request and then releases the channel. Connect and disconnect failures are only traced, so an
 * entry is still created and dispose still completes when the server call fails. The tracer and
 * trace CLI come from the caller, while the channel and the client belong to this entry.
 */
namespace com.lornetro.testers.x3.clients {
	using System.Runtime.CompilerServices;

	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CTraceCli = com.lornetro.tracecli.CTraceCli;
	using CTraceCliChanel = com.lornetro.tracecli.CTraceCliChanel;
	using CLornetroClient = com.lornetro.x3.comm.client.lornetro.CLornetroClient;
	using CLornetroConfig = com.lornetro.x3.comm.client.lornetro.CLornetroConfig;
	using CLornetroContext = com.lornetro.x3.comm.client.lornetro.CLornetroContext;
	using CLornetroReply = com.lornetro.x3.comm.client.lornetro.CLornetroReply;
	using CLornetroRequest = com.lornetro.x3.comm.client.lornetro.CLornetroRequest;
	using ILornetroClient = evtarix.x3.comm.protocol.client.ILornetroClient;

	using IKVM.Attributes;

	internal class CTesterPoolEntry : java.lang.Object {
		/// <summary>
		/// Set by the constructor and cleared at the end of dispose, so it is null once dispose has
		/// run.
		/// </summary>
		internal CLornetroClient pLornetroClient;
		internal int pIdx;
		private CTraceCliChanel pTraceChanel;
		[Modifiers(Modifiers.Private | Modifiers.Final)] private CTraceCli pTraceCli;
		internal com.lornetro.tracecli.ITracer pTracer;
		[LineNumberTable(new byte[] { 159, 122, 130, 152, 115, 191, 6, 3, 98, 147, 114, 104, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dispose() {
			try {
				CLornetroReply lornetroReply = new CLornetroReply(pTracer, 1075, 1);
				CLornetroRequest lornetroRequest = new CLornetroRequest(pLornetroClient, lornetroReply);
				pLornetroClient.deconnect(lornetroRequest);
			} catch (System.Exception ex) {
				// Only exceptions that map to java.lang.Exception are traced and swallowed; any
				// other exception is rethrown unchanged.
				global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if(e == null)
					throw;
				pTracer.trace(this, "dispose", e);
			}
			// Runs after the try block, so the channel is released even when the disconnect
			// request failed.
			pTraceCli.destroyChanel(pTraceChanel);
			pTraceChanel = null;
			pLornetroClient = null;
		}

		[LineNumberTable(new byte[] { 159, 129, 66, 105, 104, 104, 136, 111, 109, 104, 115, 111, 173, 138, 159, 15, 153, 191, 8, 3, 99, 148 }), MethodImpl(MethodImplOptions.NoInlining)]
		public CTesterPoolEntry(com.lornetro.tracecli.ITracer aTracer, CTraceCli aTraceCli, int aIdx, CLornetroContext aLornetroContext, CLornetroConfig aLornetroConfig) {
			pTracer = aTracer;
			pTraceCli = aTraceCli;
			pIdx = aIdx;
			// The trace buffer is borrowed from the tracer and pushed back after use, so each pop
			// here is paired with a push.
			if(pTracer.traceLevelFilter(1)) {
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendConstructorName();
				traceBuffer.appendDescr("idx", pIdx);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			CLornetroReply lornetroReply = new CLornetroReply(aTracer, 1, 1);
			// Channel names carry the index, e.g. index 3 gives "CNX3".
			pTraceChanel = aTraceCli.newChanel("CNX" + System.Convert.ToString(pIdx), 9);
			pLornetroClient = new CLornetroClient(pTraceChanel, aLornetroConfig, ILornetroClient.ETypeClient.qh);
			try {
				lornetroReply = pLornetroClient.connect(aLornetroContext, lornetroReply);
			} catch (System.Exception ex) {
				global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if(e == null)
					throw;
				// A failed connect is traced but not rethrown, so the caller still gets an entry
				// whose client may not be connected.
				pTracer.trace(this, "<init>", e);
			}
		}
	}
}
