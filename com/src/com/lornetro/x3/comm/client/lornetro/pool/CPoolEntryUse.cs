/*
 * Tracks whether one pool entry is free and when that state last changed, so that an idle free
 * entry can be put on error after a time limit. The constructor stamps the time, and setFree
 * stamps it again and writes a level-9 trace record on each real change. updateState takes a
 * maximum idle time in milliseconds and compares the stamp with the clock, all under a lock on
 * this object. When the entry is free and idle too long, it marks the entry on error with a
 * MAX_UNUSE_TIME exception and logs this through the entry's logger.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.x3.comm.client.lornetro.pool
{

	public class CPoolEntryUse : com.lornetro.util.CObject
	{
	/// <summary>
	/// Starts true, and only setFree changes it; updateState acts only while it is true.
	/// </summary>
	private bool pFree;
	/// <summary>
	/// Millisecond stamp of construction or of the last real change of pFree; updateState measures
	/// idle time from it.
	/// </summary>
	private long pTime;
	private CPoolEntry pEntry;
	private com.lornetro.tracecli.ITracer pTracer;


		static CPoolEntryUse()
		{
		com.lornetro.util.CObject.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		public static void df()
		{
		}

		[LineNumberTable(new byte[] {159, 135, 130, 233, 51, 168, 140, 136, 232, 71, 136, 140, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolEntryUse(com.lornetro.tracecli.ITracer aTracer, CPoolEntry aEntry)
		{
			this.pFree = true;
			this.pTime = java.lang.System.currentTimeMillis();
			this.pEntry = null;
			this.pTracer = null;
			this.pTracer = aTracer;
			this.pTime = java.lang.System.currentTimeMillis();
			this.pEntry = aEntry;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 123, 162, 105, 104, 103, 180, 115, 166, 136, 112})]
		public virtual void updateState(long aMawUnUse)
		{
			CPoolEntryUse cPoolEntryUse;
			Monitor.Enter((object)(cPoolEntryUse = this));
			try
			{
				long lastUse = this.pTime;
				long now = java.lang.System.currentTimeMillis();
				// Example: aMawUnUse 60000, pTime 1000, now 70000 gives a gap of 69000, which is
				// over 60000, so a free entry is put on error. An entry that is in use is never
				// put on error here, however long it has been held. Because of abs, the order of
				// the two times does not matter.
				if (java.lang.Math.abs(lastUse - now) > aMawUnUse && this.pFree)
				{
					this.pEntry.setOnError(new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.MAX_UNUSE_TIME, "MaxUnUseTime exception"));
					logDoSuicideEntry(aMawUnUse);
				}
				return;
			}
			finally
			{
				Monitor.Exit((object)cPoolEntryUse);
			}
		}

		[LineNumberTable((ushort)56)]
		public virtual bool isFree()
		{
			return this.pFree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 131, 65, 67, 106, 104, 140, 109, 123, 112, 143})]
		public virtual void setFree(bool aInUse)
		{
			// Passing the current value again does nothing, so pTime keeps the time of the last
			// real change and no trace is written.
			if (this.pFree != aInUse)
			{
				this.pFree = aInUse;
				this.pTime = java.lang.System.currentTimeMillis();
				com.lornetro.tracecli.ITracer iTracer = this.pTracer;
				// The buffer is taken from the tracer and handed back after the trace call.
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = iTracer.popTraceBuffer();
				string[] descr = new string[]
				{
					".Use entry"
				};

				cTraceBuffer.appendDescr("PoolEntryUse ", descr);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable((ushort)67)]
		public virtual CPoolEntry getEntry()
		{
			return this.pEntry;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 115, 98, 104, 105, 120, 63, 16, 168})]
		private void logDoSuicideEntry(long aMaxUnuseTime)
		{
			IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isInfoLoggable())
			{
				entriesLogger.logRequestInfo(this, "AskSuicide ", new java.lang.StringBuilder().append("Time unuse set entry on error ").append(getEntry().getId()).append(" (maxUnuseTime : ").append(aMaxUnuseTime).append(")").toString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 127, 66, 105, 143})]
		internal virtual IPoolEntriesLogger getEntriesLogger()
		{
			// With no entry there is no logger, and null is returned.
			if (getEntry() != null)
			{
				return getEntry().getEntriesLogger();
			}
			return null;
		}
	}
}
