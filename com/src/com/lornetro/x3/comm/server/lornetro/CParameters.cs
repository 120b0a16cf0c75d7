/*
 * Keeps session parameters in an enum map keyed by EParameterId, with one CParameter per key; a
 * later value for a key replaces the earlier one. The constructor seeds the runtime version and
 * the client's protocol number. Values that arrive by rank go through setParamterInitial, and an
 * mq value can lower the protocol number to the server's converted number. Every store passes
 * through setParameter(CParameter), which drops unknown identifiers and traces at level 9. Each
 * trace borrows a buffer from the tracer, fills it, traces it and pushes it back.
 */
using com.lornetro.util;
using com.lornetro.tracecli;

using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.server.lornetro {

    public class CParameters : java.util.EnumMap, IDescriber, ITraceDescriber {
        // Constants
        private const string LIB_METHOD_SP = "setParameter";
        private const string LIB_METHOD_SPI = "setParameterInitial";
        private const string LIB_NBPARAMS = "nbParams";
        private const long serialVersionUID = -7945698494782020439L;
        
        // Runtime version.
        // VERY IMPORTANT.
        // THIS IS THE ONLY PLACE WHERE THE RUNTIME VERSION IS WRITTEN !:**
        internal const string VERTION_RUNTIME = "15j.000";
        
        /// <summary>
        /// Every store checks this tracer's level, so it must be set before any setParameter call.
        /// </summary>
        private ITracer pTracer;
        
        internal const string LIB_METHOD_SETPROT = "setProtocolNum";
        internal const string LIB_PROT = "Protocol";
        
        // ===========================================================
        // creation
        public CParameters(ITracer aTracer)
            : base(ikvm.@internal.ClassLiteral<EParameterId>.Value) {
            // Assigned first because setVersion and setProtocolNum below store through
            // setParameter, which consults the tracer.
            this.pTracer = aTracer;
            
            // After these two calls the map holds np and nu, so the constructor trace that follows
            // describes both entries.
            setVersion();
            setProtocolNum();
            
            if (this.pTracer.traceLevelFilter(9)) {
                CTraceBuffer lTB = this.pTracer.popTraceBuffer();
                lTB.appendConstructorName();
                addDescrInTB(lTB);
                this.pTracer.trace(this, 9, lTB);
                this.pTracer.pushTraceBuffer(lTB);
            }
        }
        
        // ===========================================================
        // setXXX
        internal virtual void setSessionPID(int aPID) {
            // The PID is stored as decimal text, so 4321 becomes "4321"; getSessionPID reads back
            // the int parsed from that text.
            setParameter(new CParameter(EParameterId.nq, java.lang.String.valueOf(aPID)));
        }
        
        internal virtual void setSessionId(string aId) {
            setParameter(new CParameter(EParameterId.nr, aId));
        }
        
        // ===========================================================
        // implements IDescriber
        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB) {
            int lSize = size();
            CStringFacilities.addInStringDescr(aSB, CParameters.LIB_NBPARAMS, lSize);
            // Values come out in the enum order of their keys, as EnumMap iterates, and each
            // parameter goes on its own line after the count.
            java.util.Iterator lIter = values().iterator();
            for (int i = 0; lIter.hasNext(); i++) {
                aSB.append('\n');
                ((CParameter)lIter.next()).addDescrInSB(aSB);
            }
            return aSB;
        }
        
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
            int lSize = size();
            aTB.appendDescr(CParameters.LIB_NBPARAMS, lSize);
            java.util.Iterator lIter = values().iterator();
            for (int i = 0; lIter.hasNext(); i++) {
                aTB.append('\n');
                ((CParameter)lIter.next()).addDescrInTB(aTB);
            }
            return aTB;
        }
        
        // ===========================================================
        // getXXX
        public virtual string getLang() {
            // Expects the mr entry to have been stored, since get yields null for a key that has
            // no entry; the same holds for the other single-entry getters.
            return ((CParameter)get(EParameterId.mr)).getValue();
        }
        
        public virtual int getProtocolNum() {
            // The constructor sets nu, and setProtocolNum(string) may lower it later.
            return ((CParameter)get(EParameterId.nu)).getValueInt();
        }
        
        public virtual string getVersion() {
            return ((CParameter)get(EParameterId.np)).getValue();
        }
        
        // ===========================================================
        // setXXX
        internal virtual void setVersion(string aVersion) {
            setParameter(EParameterId.np, aVersion);
        }
        
        internal virtual void setParamterInitial(int aRank, string aValue) {
            // The rank is mapped to an identifier. A rank with no known identifier is still
            // traced, but nothing is stored for it.
            EParameterId lParameterId = EParameterId.getParameterIdFromRank(aRank);
            if (this.pTracer.traceLevelFilter(9)) {
                traceSetParameterInitial(aRank, lParameterId);
            }
            
            if (!lParameterId.isUnknown()) {
                setParameter(lParameterId, aValue);
                
                // Only the mq entry starts protocol negotiation, and only after its raw value has
                // been stored.
                if (lParameterId.equals(EParameterId.mq)) {
                    setProtocolNum(aValue);
                }
            }
        }
        
        internal virtual bool setParameter(EParameterId aParameterId, string aValue) {
            return setParameter(new CParameter(aParameterId, aValue));
        }
        
        private void setVersion() {
            setVersion(CParameters.VERTION_RUNTIME);
        }
        
        private void setProtocolNum() {
            // The client's own protocol number, stored as text under nu; negotiation can only
            // lower it from here.
            setProtocolNum(150068);
        }
        
        // ===========================================================
        // privXXX
        internal virtual void traceSetParameter(CParameter aParameter) {
            CTraceBuffer lTB = this.pTracer.popTraceBuffer();
            lTB.appendMethodName(CParameters.LIB_METHOD_SP);
            aParameter.addDescrInTB(lTB);
            this.pTracer.trace(this, 9, lTB);
            this.pTracer.pushTraceBuffer(lTB);
        }
        
        internal virtual bool setParameter(CParameter aParameter) {
            // An unknown identifier is rejected with false and the map stays unchanged. Otherwise
            // put replaces any entry already held for that id, and the method returns true.
            EParameterId lParameterId = aParameter.getId();
            if (lParameterId.isUnknown()) {
                return false;
            }
            put(aParameter.getId(), aParameter);
            
            if (this.pTracer.traceLevelFilter(9)) {
                traceSetParameter(aParameter);
            }
            return true;
        }
        
        internal virtual void traceSetParameterInitial(int aRank, EParameterId aParameterId) {
            CTraceBuffer lTB = this.pTracer.popTraceBuffer();
            lTB.appendMethodName(CParameters.LIB_METHOD_SPI);
            lTB.appendDescr("Rank", aRank);
            aParameterId.addDescrInTB(lTB);
            
            this.pTracer.trace(this, 9, lTB);
            this.pTracer.pushTraceBuffer(lTB);
        }
        
        private void setProtocolNum(string aRemoteProtocolSrv) {
            if (this.pTracer.traceLevelFilter(9)) {
                // The raw server text is traced before it is converted.
                traceSetProtocolNum(aRemoteProtocolSrv);
            }
            
            // The server's text is converted through CCommProtocolNum before it is compared with
            // the stored nu.
            int lProtocolNum = CCommProtocolNum.convertFromProtocolNumSrv(this.pTracer, aRemoteProtocolSrv);
            
            // Set the protocol to the lowest one available
            // between the client and the server.
            if (lProtocolNum < getProtocolNum()) {
                setProtocolNum(lProtocolNum);
            }
        }
        
        private void setProtocolNum(int aProtocolNum) {
            if (this.pTracer.traceLevelFilter(9)) {
                traceSetProtocolNum(aProtocolNum);
            }
            // The int is stored as decimal text, and CParameter parses it back, so getProtocolNum
            // returns the same number.
            setParameter(new CParameter(EParameterId.nu, java.lang.String.valueOf(aProtocolNum)));
        }
        
        internal virtual void traceSetProtocolNum(string aProtocolNum) {
            CTraceBuffer lTB = this.pTracer.popTraceBuffer();
            lTB.appendMethodName(CParameters.LIB_METHOD_SETPROT);
            lTB.appendDescr(CParameters.LIB_PROT, new string[] { aProtocolNum });
            this.pTracer.trace(this, 9, lTB);
            this.pTracer.pushTraceBuffer(lTB);
        }
        
        internal virtual void traceSetProtocolNum(int aProtocolNum) {
            traceSetProtocolNum(java.lang.String.valueOf(aProtocolNum));
        }
        
        public virtual int getLengthOfDescr() {
            // Matches the 128 characters each CParameter reserves; five entries, for example, give
            // an initial capacity of 640 characters.
            return size() * 128;
        }
        
        public virtual string getFolder() {
            return ((CParameter)get(EParameterId.mp)).getValue();
        }
        
        internal virtual bool setParameter(string aParameterId, string aValue) {
            return setParameter(new CParameter(aParameterId, aValue));
        }
        
        internal virtual bool setParameter(CStructProperty aStructProperty) {
            // The property's identifier goes through the text-id constructor, and
            // getStrValueNotNull supplies the value.
            return setParameter(new CParameter(aStructProperty.getId(), aStructProperty.getStrValueNotNull()));
        }
        
        public virtual int getSessionPID() {
            return ((CParameter)get(EParameterId.nq)).getValueInt();
        }
        
        public virtual string getSessionId() {
            return ((CParameter)get(EParameterId.nr)).getValue();
        }
        
        // ===========================================================
        // implements IDescriber
        public virtual string toStringDescr() {
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
