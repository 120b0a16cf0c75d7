/*
 * A pooled worker thread that alternates between running work and blocking on a locker until it is
 * woken. run loops: when hasExecution reports work it calls doExecute and then pushes itself back
 * onto the pool stack; otherwise it blocks in waitNextExecution until launchExec or braekWaiting
 * breaks the wait. The loop ends once isStop reports true, after which the worker disposes itself.
 * pStop starts true and is cleared only by startPoolThread, so callers must construct, then start,
 * then wake the worker. setStop, isStop and the start step all hold the instance monitor.
 */
using System;
namespace com.lornetro.x3.comm.client.lornetro.pool{
using com.lornetro.testers.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.util.pool;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
    public abstract class CPoolThreadLock : CPoolThread
    {
        internal const global::System.String LIB_METHOD_STARTEXEC = "startExecutor";

        /// <summary>
        /// Created by each constructor and shared by the waiting side (waitNextExecution) and the
        /// waking side (launchExec, braekWaiting).
        /// </summary>
        protected internal CLockerBase pLock;
        protected internal CPoolStack pPoolStack;
        /// <summary>
        /// Read and written only under the instance monitor, through setStop, isStop and
        /// startPoolThread.
        /// </summary>
        protected internal bool pStop;
        protected internal bool wIntrerupted;
        protected internal bool wWakeUped;
        /// <summary>
        /// Time in milliseconds when the most recent wait began.
        /// </summary>
        protected internal long wStartWait;

        protected internal abstract bool hasExecution();

        protected internal abstract void doExecute();

        [LineNumberTable(new byte[]
            {
                159, 128, 161, 67, 104
            })]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setStop(bool aStop)
        {
            // This does not break a pending wait, so a worker blocked in waitNextExecution sees
            // the new value only after the wait returns and the loop condition is checked again.
            pStop = aStop;
        }

        [LineNumberTable(new byte[]
            {
                159, 130, 130, 113, 111
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void availablizeMe()
        {
            pTracer.trace("add thread in current stack");
            // Pushing the worker back onto the shared stack after each execution lets the pool
            // hand it out again.
            pPoolStack.push(this);
        }

        [LineNumberTable(new byte[]
            {
                159, 99, 98, 104, 104, 140, 108, 108, byte.MaxValue, 12,
                69, 227, 60, 98, 168, 3, 98, 167
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void waitNextExecution()
        {
            // Both flags are reset before waiting, so after the call at most one of them is true.
            // Both stay false when a non-interrupt exception was printed.
            wIntrerupted = false;
            wWakeUped = false;
            wStartWait = java.lang.System.currentTimeMillis();
            try
            {
                // The wait is prepared before it starts. It blocks until a breakWaiting call on
                // the same locker or an interrupt.
                pLock.prepareWaiting();
                pLock.startWaiting();
                wWakeUped = true;
                return;
            }
            catch (InterruptedException ex)
            {
                InterruptedException e = ByteCodeHelper.MapException<InterruptedException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (e != null)
                {
                    // An interrupt is recorded in the flag and swallowed, so run simply re-checks
                    // isStop and loops.
                    wIntrerupted = true;
                    return;
                }
                throw;
            }
            catch (global::System.Exception ex)
            {
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }
                // Other Java exceptions are printed and swallowed. Exceptions that do not map to a
                // Java exception are rethrown.
                e.printStackTrace();
            }
        }

        [LineNumberTable(55)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal virtual bool isStop()
        {
            return pStop;
        }

        [LineNumberTable(new byte[]
            {
                159, 113, 66, 135, 136, 105
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void dispose()
        {
            traceStartDispose();
            // Marking the worker stopped here also ends the run loop when dispose is called from
            // outside.
            setStop(true);
            endOfDispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        [LineNumberTable(new byte[]
            {
                159, 132, 66, 234, 51, 136, 104, 232, 75, 104,
                114, 104
            })]
        protected internal CPoolThreadLock(CPoolObjectBase aFather, ITracer aTracer, CPoolStack aStack)
            : base(aFather)
        {
            // Starting in the stopped state means a worker that was never started reports isStop
            // as true.
            pStop = true;
            wIntrerupted = false;
            wWakeUped = false;
            pTracer = aTracer;
            pLock = new CLockerBase(pTracer);
            pPoolStack = aStack;
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        [LineNumberTable(new byte[]
            {
                159, 125, 98, 235, 22, 136, 104, 232, 104, 104,
                114
            })]
        protected internal CPoolThreadLock(CPoolObjectBase aFather, global::System.String aId, CPoolStack aStack)
            : base(aFather, aId)
        {
            pStop = true;
            wIntrerupted = false;
            wWakeUped = false;
            pPoolStack = aStack;
            pLock = new CLockerBase(pTracer);
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        [LineNumberTable(new byte[]
            {
                159, 122, 98, 144, 109, 109, 112, 237, 69, 109,
                108, 250, 70, 227, 60, 130, 127, 2, 143
            })]
        internal override void startPoolThread()
        {
            // The trace buffer is borrowed only when level 9 is enabled, and it is always returned
            // with pushTraceBuffer after use.
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName("startExecutor");
                pTracer.trace(this, 9, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            try
            {
                // The priority is set before start so the thread begins running at priority 4.
                pThread.setPriority(4);
                lock (this)
                {
                    pThread.start();
                    // Cleared only after start() returns, so a failed start leaves the worker marked
                    // stopped. Start and write share the lock used by setStop/isStop.
                    pStop = false;
                }
            }
            catch (IllegalThreadStateException ex)
            {
                IllegalThreadStateException e = ByteCodeHelper.MapException<IllegalThreadStateException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (e == null)
                {
                    throw;
                }
                // Starting an already started thread lands here. The error is rethrown as a
                // CCommException with ERR_START_THREAD, keeping the original exception as its
                // cause.
                global::System.String message = getPoolResources().getMessage("error.pool.sequence.cant.start", getId());
                throw new CCommException(CCommException.ERR_START_THREAD, e, message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        [LineNumberTable(new byte[]
            {
                159, 116, 162, 110
            })]
        public virtual void launchExec()
        {
            // Wakes the worker from waitNextExecution so that run checks hasExecution again.
            pLock.breakWaiting();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        [LineNumberTable(new byte[]
            {
                159, 109, 162, 135, 137, 135, 169, 135, 137, 105
            })]
        public override void run()
        {
            base.run();
            // The do-while runs at least one iteration even if pStop is already true. Stop is
            // checked only after each execution or wait.
            do
            {
                if (hasExecution())
                {
                    doExecute();
                    availablizeMe();
                }
                else
                {
                    waitNextExecution();
                }
            }
            while (!isStop());
            // This is reached only after the loop observes a stop. dispose sets pStop again, which
            // has no further effect at this point.
            dispose();
        }

        [LineNumberTable(new byte[]
            {
                159, 104, 66, 110
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void braekWaiting()
        {
            pLock.breakWaiting();
        }

        [LineNumberTable(new byte[]
            {
                159, 102, 130, 191, 10, 3, 98, 135
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void join()
        {
            try
            {
                // Waits at most 1000 ms. If the thread is still running when the timeout passes,
                // the method returns with no error.
                pThread.join(1000L);
            }
            catch (global::System.Exception ex)
            {
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }
                e.printStackTrace();
            }
        }

        
        [LineNumberTable(190)]
        protected internal virtual void doExecution()
        {
        }

    }
}
