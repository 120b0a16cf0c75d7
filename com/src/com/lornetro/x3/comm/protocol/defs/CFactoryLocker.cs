using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// Lock taken by the one thread that builds a definition table; other callers see it
	/// locked and wait. Only the owning thread can release it.
	/// </summary>
	public class CFactoryLocker : java.lang.Object
	{
		internal const string LIB_METHOD_LOCK = "lock";

		internal const string LIB_METHOD_UNLOCK = "unlock";

		internal const string LIB_LOCKED = "Locked";

		internal const string LIB_THREAD = "Thread";

		private java.lang.Thread pOwner;

		public CFactoryLocker()
		{
			this.pOwner = null;
		}

		/// <summary>
		/// True when aCurrentThread got the lock, false when another thread holds it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool @lock(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			bool result = false;
			if (this.pOwner == null)
			{
				this.pOwner = aCurrentThread;
				result = true;
			}
			this.trace(aTracer, LIB_METHOD_LOCK, aCurrentThread, result);
			return result;
		}

		/// <summary>
		/// True when aCurrentThread held the lock and released it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool unlock(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			bool result = false;
			if (this.pOwner == aCurrentThread)
			{
				this.pOwner = null;
				result = true;
			}
			this.trace(aTracer, LIB_METHOD_UNLOCK, aCurrentThread, result);
			return result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool isLocked()
		{
			return this.pOwner != null;
		}

		private void trace(ITracer aTracer, string aMethodName, java.lang.Thread aCurrentThread, bool aResult)
		{
			if (aTracer != null && aTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				cTraceBuffer.appendDescr(LIB_THREAD, new string[] { aCurrentThread.getName() });
				cTraceBuffer.appendDescr(LIB_LOCKED, aResult);
				aTracer.trace(this, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
	}
}
