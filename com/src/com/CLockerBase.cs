/*
 * Blocks a thread until another thread releases it, using this object's own monitor and a volatile
 * flag. A caller raises the flag with prepareWaiting, then calls startWaiting, which waits on the
 * monitor only while the flag is still set. Another thread calls breakWaiting to clear the flag
 * and wake one waiter. Because the check and the wait run under the same lock, a breakWaiting that
 * lands between prepareWaiting and startWaiting makes startWaiting return at once instead of
 * blocking. The tracer is held alongside the flag, and releaseRefs swaps it for the null tracer.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using java.lang;
using java.util.concurrent;

namespace com
{
	namespace lornetro
	{
		namespace testers
		{
			namespace util
			{
				
				
				
				public class CLockerBase : java.lang.Object
				{
					/// <summary>
					/// Set by prepareWaiting and cleared by breakWaiting; startWaiting reads it
					/// under the monitor to decide whether to block at all.
					/// </summary>
					private volatile bool pMustWait;
					
					private com.lornetro.tracecli.ITracer pTracer;
					
					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[]{159, 135, 130, 105, 104})]
					public CLockerBase(com.lornetro.tracecli.ITracer aTracer)
					{
						this.pTracer = aTracer;
					}
					
					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[]{159, 137, 162, 110})]
					public CLockerBase() : this(com.lornetro.tracecli.CTracerNull.getInstance())
					{
					}
					
					[LineNumberTable(39)]
					public virtual ITracer getTracer()
					{
						return this.pTracer;
					}
					
					[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
					[LineNumberTable(new byte[]{159, 128, 98, 111, 105})]
					public virtual void breakWaiting()
					{
						this.pMustWait = false;
						global::System.Threading.Thread.MemoryBarrier();
						// The method is synchronized, so notify is legal here; it wakes at most
						// one thread blocked in startWaiting, and any others stay waiting.
						global::java.lang.Object.instancehelper_notify((global::java.lang.Object)this);
					}
					
					[MethodImpl(MethodImplOptions.Synchronized)]
					[LineNumberTable(68)]
					public virtual bool isWaiting()
					{
						return this.pMustWait;
					}
					
					[MethodImpl(MethodImplOptions.Synchronized)]
					[LineNumberTable(new byte[]{159, 122, 98, 111})]
					public virtual void prepareWaiting()
					{
						this.pMustWait = true;
						global::System.Threading.Thread.MemoryBarrier();
					}
					
					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[]{159, 120, 98, 108})]
					public virtual void releaseRefs()
					{
						// Drops the reference to the supplied tracer by putting CTracerNull's
						// instance in its place.
						this.pTracer = com.lornetro.tracecli.CTracerNull.getInstance();
					}
					
					[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
					[LineNumberTable(new byte[]
						{
							159, 115, 98, 107, 106
						})]
					[Throws(new string[]{"java.lang.InterruptedException"})]
					public virtual void startWaiting(long aTimeOutReply)
					{
						// If breakWaiting already ran, the flag is false and the call returns
						// without waiting.
						if (this.pMustWait)
						{
							// Waiting releases the monitor so breakWaiting can take it; the
							// timeout is in milliseconds, and a timeout of 0 waits with no limit,
							// as Object.wait does.
							global::java.lang.Object.instancehelper_wait((global::java.lang.Object)this, aTimeOutReply);
						}
					}
					
					[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
					[LineNumberTable(new byte[]
						{
							159, 111, 162, 107, 105
						})]
					[Throws(new string[]{"java.lang.InterruptedException"})]
					public virtual void startWaiting()
					{
						if (this.pMustWait)
						{
							global::java.lang.Object.instancehelper_wait((global::java.lang.Object)this);
						}
					}
				}
			}
		}
	}
}
