/*
 * Runs one queued send action per pooled worker thread: sendAction stores a CActionToSend and
 * wakes the thread, which then runs doExecute and execSend to write the segment through the
 * action's comm client. The stored action is the only state shared between the caller and the
 * worker. hasExecution, the trace check and the getters all read that stored action, and each
 * returns null or false while it is empty. After each send, whether it succeeded or failed, the
 * action is cleared and its references released, so the thread is ready for the next sendAction. A
 * failure is stored on the action's comm request, and that request is woken so its waiter sees the
 * error.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.client.lornetro.pool;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util.jmx;
using com.lornetro.x3.comm.util.pool;

namespace com.lornetro.x3.comm.util
{
    [JmxGenerate]
    public class CActionSender : CPoolThreadLock
    {
        // Methods
        protected internal override void dispose()
        {
            // Clearing the action makes hasExecution false, so the getters return null and debug
            // tracing stops.
            this.setActionToSend(null);
        }
        protected internal override void waitNextExecution()
        {
            // Trace details come after the base wait returns, and only when the newly stored
            // action has debug tracing on.
            base.waitNextExecution();
            if (this.isTraceDebugOn())
            {
                CTraceBuffer popTraceBuffer = this.getTracer().popTraceBuffer();
                popTraceBuffer.appendMethodName("waitNextAction");
                popTraceBuffer.appendDescr("Idx", new String[] { this.getId() });
                popTraceBuffer.appendDescr("WakeUp", this.wWakeUped);
                popTraceBuffer.appendDescr("Interrupted", this.wIntrerupted);
                // Time spent waiting, in milliseconds, measured from the start-of-wait time kept
                // by the base class.
                popTraceBuffer.appendDescr("Duration", (java.lang.System.currentTimeMillis() - this.wStartWait));
                this.getTracer().trace(this, 9, popTraceBuffer);
                this.getTracer().pushTraceBuffer(popTraceBuffer);
            }
        }
        virtual public void sendAction(CActionToSend aActionToSend)
        {
            // The action is stored before the thread is woken, so it is in place when the worker
            // runs.
            this.setActionToSend(aActionToSend);
            this.braekWaiting();
            if (this.isTraceDebugOn())
            {
                CTraceBuffer popTraceBuffer = this.getTracer().popTraceBuffer();
                popTraceBuffer.appendMethodName("sendAction");
                popTraceBuffer.append(" after wake up");
                this.getTracer().trace(this, 9, popTraceBuffer);
                this.getTracer().pushTraceBuffer(popTraceBuffer);
            }
        }
        public override string toStringDescr()
        {
            // getLengthOfDescr (128) is only the builder's starting capacity; longer descriptions
            // still fit.
            return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).ToString();
        }
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, CActionSender.LIB_IDX, this.getId());
            CStringFacilities.addInStringDescr(aSB, CActionSender.LIB_CREATETIME, CStringFacilities.time2StringSepHHMMSSmmm(this.pCreationTime, ':'));
            CStringFacilities.addInStringDescr(aSB, CActionSender.LIB_EWP, this.pNbEmptyWhenPop);
            return aSB;
        }
        private void setActionToSend(CActionToSend aActionToSend)
        {
            this.pActionToSend = aActionToSend;
        }
        virtual internal bool isTraceDebugOn()
        {
            // hasExecution is checked first so there is no call on a null action while the sender
            // is idle.
            return this.hasExecution() && this.getActionToSend().isTraceDebugOn();
        }
        private void memoExceptionAndBreak(System.Exception e)
        {
            CCommException cCommException = null;
            try
            {
                // A non-communication exception is wrapped with CANT_SEND, so the request always
                // stores a CCommException.
                if (e is CCommException)
                {
                    cCommException = (CCommException)e;
                }
                else
                {
                    cCommException = new CCommException(CCommException.CANT_SEND, e);
                }
                CCommRequestSeg commRequest = this.getCommRequest();
                commRequest.setMemorizedException(cCommException);
                // Wakes the thread waiting on the request so it can pick up the stored exception.
                commRequest.breakWaiting(false);
            }
            catch (System.Exception ex)
            {
                // If storing or waking fails, both exceptions are printed to standard output
                // rather than thrown, so execSend still goes on to clear the action.
                if (cCommException != null)
                {
                    java.lang.System.@out.println(CException.eInString(cCommException));
                }
                java.lang.System.@out.println(CException.eInString(ex));
            }
        }
        private void razActionToSend()
        {
            CActionToSend actionToSend = this.getActionToSend();
            // The field is cleared before releaseRefs, so the sender already reads as idle when
            // the action's references are released.
            this.setActionToSend(null);
            actionToSend.releaseRefs();
        }
        virtual internal CCommRequestSeg getCommRequest()
        {
            return this.hasExecution() ? this.getActionToSend().getCommRequest() : null;
        }
        virtual internal CActionToSend getActionToSend()
        {
            return this.pActionToSend;
        }
        virtual internal CSegment getSegmentToSend()
        {
            return this.hasExecution() ? this.getActionToSend().getSegmentToSend() : null;
        }
        virtual internal ICommClient getCommClient()
        {
            return this.hasExecution() ? this.getActionToSend().getCommClient() : null;
        }
        protected internal override bool hasExecution()
        {
            return this.getActionToSend() != null;
        }
        protected internal override string buildThreadName()
        {
            // Example name: "X3_CActionSender_3_" followed by the nanoTime value; the nanoTime
            // suffix keeps names distinct when ids repeat.
            java.lang.StringBuilder sb = new java.lang.StringBuilder();
            sb.append(CActionSender.THREAD_NAME_PREFIXE);
            sb.append('_');
            sb.append(this.getId());
            sb.append('_');
            sb.append(java.lang.System.nanoTime());
            return sb.ToString();
        }
        protected internal override void doExecute()
        {
            this.execSend();
        }
        private void execSend()
        {
            try
            {
                // The counter goes up before the send, so failed attempts are counted too.
                this.pNbAction++;
                // Two-millisecond pause; an interruption during it is swallowed and the send goes
                // ahead.
                this.sleep(2);
                if (this.isTraceDebugOn())
                {
                    CTraceBuffer popTraceBuffer = this.getTracer().popTraceBuffer();
                    popTraceBuffer.appendMethodName("execSend");
                    popTraceBuffer.appendDescr("Idx", new String[] { this.getId() });
                    this.getSegmentToSend().addDescrFullInTB(popTraceBuffer, this.getTracer().getLevel());
                    this.getTracer().trace(this, 9, popTraceBuffer);
                    this.getTracer().pushTraceBuffer(popTraceBuffer);
                }
                this.getCommClient().writeSegment(this.getSegmentToSend(), false);
            }
            catch (System.Exception e)
            {
                // Runs while the action is still stored, because memoExceptionAndBreak reaches the
                // request through it.
                this.memoExceptionAndBreak(e);
            }
            // Runs after success and failure alike, leaving the sender idle for the next action.
            this.razActionToSend();
        }
        internal virtual void end()
        {
            lock (this)
            {
                // The stop flag is set and the monitor notified under the lock; join is called
                // after the lock is left and waits for the thread to end.
                this.setContinue(false);
                java.lang.Object.instancehelper_notify(this);
            }
            this.join();
        }
        [JmxGenerate]
        virtual public int getNbAction()
        {
            return this.pNbAction;
        }
        private void sleep(long aSleepDuration)
        {
            try
            {
                java.lang.Thread.sleep(aSleepDuration);
            }
            catch (System.Exception)
            {
            }
        }
        internal CActionSender(CPoolObjectBase aFather, int aIdx, CPoolStack aActionSenderStatck, int aNbEmptyWhenPop) : base(aFather, java.lang.Integer.toString(aIdx), aActionSenderStatck)
        {
            this.pCreationTime = java.lang.System.currentTimeMillis();
            this.pNbAction = 0;
            this.pNbEmptyWhenPop = aNbEmptyWhenPop;
            // Started last, so the thread sees the creation time and counters already set.
            this.startPoolThread();
        }
        public override int getLengthOfDescr()
        {
            return 128;
        }
        private CActionToSend pActionToSend;
        private readonly long pCreationTime;
        private int pNbAction;
        private readonly int pNbEmptyWhenPop;
        internal const string LIB_AFTER_WA = " after wake up";
        internal const string LIB_BEGIN_WA = " begin wait";
        internal const string LIB_CREATETIME = "CreatedTime";
        internal const string LIB_DU = "Duration";
        internal const string LIB_EWP = "NbEmptyWhenPop";
        internal const string LIB_IDX = "Idx";
        internal const string LIB_INT = "Interrupted";
        internal const string LIB_METHOD_ES = "execSend";
        internal const string LIB_METHOD_SA = "sendAction";
        internal const string LIB_METHOD_WA = "waitNextAction";
        internal const string LIB_WU = "WakeUp";
        private const string THREAD_NAME_PREFIXE = "X3_CActionSender";
    }
}
