/*
 * Abstract base for server services. It stores the service kind, the runtime, the tracer and a
 * count of launched sessions, and leaves starting, ending, launching and destroying sessions to
 * subclasses. The description methods write the kind and the session count into a StringBuilder or
 * a trace buffer. The trace helpers build a level-9 trace entry from that description. The counter
 * is read and incremented under the instance monitor.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.server;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;
using System;
using System.Resources;
namespace com.lornetro.x3.comm.server
{
    [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public abstract class CService : java.lang.Object, IDescriber, ITraceDescriber
    {
        internal const string LIB_METHOD_ENDSERVICE = "endService";
        internal const string LIB_METHOD_LAUNCH = "launchSession";
        internal const string LIB_METHOD_STARTSERVICE = "startService";
        protected internal const string LIB_NBLS = "nbLaunchedSessions";
        private const string LABEL_KIND = "ServiceKind";

        // Changed only by addOneSession and read through getNbLaunchedSessions, both synchronized
        // on the instance.
        private int pNbLaunchedSessions;
        private EServiceKind pServiceKind;
        private CX3Runtime pServices;
        protected internal ITracer pTracer;

        public abstract void destroySession(string aId);
        public abstract void endService();
        public abstract void launchSession(java.net.Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch);
        public abstract void startService();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int getNbLaunchedSessions()
        {
            return this.pNbLaunchedSessions;
        }

        public virtual int getLengthOfDescr()
        {
            // Initial capacity of the StringBuilder used by toStringDescr; the builder grows if
            // the description is longer.
            return 0x100;
        }

        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "ServiceKind", this.pServiceKind.toString());
            CStringFacilities.addInStringDescr(aSB, "nbLaunchedSessions", this.getNbLaunchedSessions());
            return aSB;
        }

        protected internal virtual void traceService(string aMethodName)
        {
            this.traceService(aMethodName, null, null);
        }

        // Borrows a buffer from the tracer and fills it with the method name and this service's
        // description. It traces at level 9 without a traceLevelFilter check, then hands the
        // buffer back so it can be reused.
        protected internal virtual void traceService(string aMethodName, string aId, string aValue)
        {
            CTraceBuffer mTBuffer = pTracer.popTraceBuffer();
            mTBuffer.appendMethodName(aMethodName);
            this.addDescrInTB(mTBuffer);
            pTracer.trace(this, 9, mTBuffer);
            pTracer.pushTraceBuffer(mTBuffer);
        }

        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("ServiceKind", new string[] { this.pServiceKind.toString() });
            aTB.appendDescr("nbLaunchedSessions", this.getNbLaunchedSessions());
            return aTB;
        }

        // The trace helpers call pTracer without a null check, so they need a non-null aTracer.
        public CService(ITracer aTracer, CX3Runtime aServices, EServiceKind aServiceKind)
        {
            this.pNbLaunchedSessions = 0;
            this.pTracer = aTracer;
            this.pServices = aServices;
            this.pServiceKind = aServiceKind;
        }

        // Synchronized so that concurrent launches do not lose increments.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int addOneSession()
        {
            // Returns the new count, for example 1 after the first session, which a caller can
            // pass to tracelaunchSession.
            this.pNbLaunchedSessions++;
            return this.pNbLaunchedSessions;
        }

        virtual public EServiceKind getServiceKind()
        {
            return pServiceKind;
        }

        virtual protected internal CX3Runtime getServices()
        {
            return pServices;
        }

        virtual protected internal ITracer getTracer()
        {
            return this.pTracer;
        }

        public virtual string toStringDescr()
        {
            // Builds a fresh description string sized by getLengthOfDescr.
            return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
        }

        protected internal virtual void traceEndService()
        {
            this.traceService("endService");
        }

        public virtual void tracelaunchSession(int aNbLaunchedSessions)
        {
            this.traceService("launchSession", "nbLaunchedSessions", aNbLaunchedSessions.ToString());
        }

        protected internal virtual void traceStartService()
        {
            this.traceService("startService");
        }
    }
}
