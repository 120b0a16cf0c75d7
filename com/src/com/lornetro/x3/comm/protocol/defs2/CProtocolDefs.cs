/*
 * Keeps one shared registry of protocol definitions, keyed by protocol number, and builds each
 * definition the first time someone asks for it. getProtocoleDefs creates the instance on its
 * first call with no tracer, so the null tracer is used, and the constructor registers it with the
 * MBean server. Both getProtocolDef overloads check the map under a lock on the map itself and
 * call addProtocolDef on a miss; addProtocolDef constructs a CProtocolDef, loads it and caches it.
 * A CCommException from loading is traced at level 10 and turned into a null result.
 * getProtocolLoaded reports the cached definitions as text for JMX.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.jmx;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.util.jmx;
using java.util;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.protocol.defs;
namespace com.lornetro.x3.comm.protocol.defs2
{
    public class CProtocolDefs : java.lang.Object, IIdentifiable
    {
        /// <summary>
        /// The single instance that getProtocoleDefs returns, set on its first call.
        /// </summary>
        private static CProtocolDefs sProtocolDefs = null;
        /// <summary>
        /// Maps java.lang.Integer protocol numbers to loaded CProtocolDef objects, and also serves
        /// as the lock for lookups and loads.
        /// </summary>
        private Map pListProtocolDefs;
        /// <summary>
        /// Set to CTracerNull by the constructor when no tracer is given, and replaceable through
        /// the two-argument getProtocolDef.
        /// </summary>
        internal ITracer pTracer;
        private static string LIB_EXECEPTION = "LoadProtocolDefsException."; 
        private static string LIB_PROTOCOlDEFS = "getProtocolDef.";
        private static string PROTOCOL_DEFS_ID = "CProtocol_Def_List";

        [JmxGenerate]
        virtual public string getProtocolLoaded()
        {
            // Stays "none" when no definition is cached. Otherwise it becomes each definition's
            // getNumProtocolDefs value followed by ";", in HashMap iteration order, which has no
            // fixed sequence.
            string mListProtocolDef = "none"; 
            if ((this.pListProtocolDefs != null) && (this.pListProtocolDefs.size() != 0))
            {
                mListProtocolDef = "";
                Iterator iter = this.pListProtocolDefs.keySet().iterator();
                while (iter.hasNext())
                {
                    java.lang.Integer mKeys = (java.lang.Integer)iter.next();
                    if (mKeys != null)
                    {
                        if (this.pListProtocolDefs.get(mKeys) != null)
                        {
                            mListProtocolDef = mListProtocolDef + ((CProtocolDef)this.pListProtocolDefs.get(mKeys)).getNumProtocolDefs() + ";";
                        }
                    }
                }
            }
            return mListProtocolDef;
        }

        virtual public string getIdObservable()
        {
            return PROTOCOL_DEFS_ID;
        }

        public static CProtocolDefs getProtocoleDefs()
        {
            if (CProtocolDefs.sProtocolDefs == null)
            {
                CProtocolDefs.sProtocolDefs = new CProtocolDefs(null);
            }
            return CProtocolDefs.sProtocolDefs;
        }

        public virtual CProtocolDef getProtocolDef(int aProtocolNum)
        {
            try
            {
                // The check and the load share one lock, so two threads asking for the same new
                // number do not both load it.
                lock (this.pListProtocolDefs)
                {
                    if (this.pListProtocolDefs.get(java.lang.Integer.valueOf(aProtocolNum)) == null)
                        this.addProtocolDef(aProtocolNum);
                }
                return (CProtocolDef)pListProtocolDefs.get(java.lang.Integer.valueOf(aProtocolNum));
            }
            catch (CCommException x)
            {
                if (pTracer.traceLevelFilter(10))
                {
                    CTraceBuffer mTBuffer = pTracer.popTraceBuffer();
                    mTBuffer.appendMethodName(LIB_PROTOCOlDEFS);
                    mTBuffer.append(LIB_EXECEPTION);
                    mTBuffer.append(x);
                    mTBuffer.append("Error while load protocol definition ");
                    pTracer.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProtocolDefs).TypeHandle), 10, mTBuffer);
                    pTracer.pushTraceBuffer(mTBuffer);
                }
                // addProtocolDef stores a definition only after loadDefsProp returns, so a failed
                // load leaves no entry and the next call tries again.
                return null;
            }
        }

        /// <summary>
        /// The lookup and the load happen under the same lock as the other overload, so a protocol
        /// number is loaded at most once. A non-null tracer replaces the shared tracer for all later
        /// callers.
        /// </summary>
        public virtual CProtocolDef getProtocolDef(int aProtocolNum, ITracer aTracer)
        {
            try
            {
                if (aTracer != null)
                    this.pTracer = aTracer;
                lock (this.pListProtocolDefs)
                {
                    if (this.pListProtocolDefs.get(java.lang.Integer.valueOf(aProtocolNum)) == null)
                        this.addProtocolDef(aProtocolNum);
                    return (CProtocolDef)(this.pListProtocolDefs.get(java.lang.Integer.valueOf(aProtocolNum)));
                }
            }
            catch (CCommException x)
            {
                if (this.pTracer.traceLevelFilter(10))
                {
                    CTraceBuffer mTBuffer = this.pTracer.popTraceBuffer();
                    mTBuffer.appendMethodName("getProtocolDef.");
                    mTBuffer.append("LoadProtocolDefsException.");
                    mTBuffer.append(x);
                    mTBuffer.append("Error while load protocol definition ");
                    this.pTracer.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProtocolDefs).TypeHandle), 10, mTBuffer);
                    this.pTracer.pushTraceBuffer(mTBuffer);
                }
                return null;
            }
        }

        /// <summary>
        /// Private, so the only way to create an instance is getProtocoleDefs.
        /// </summary>
        private CProtocolDefs(ITracer aTracer)
            : base()
        {
            this.pTracer = null;
            if (aTracer == null)
                this.pTracer = CTracerNull.getInstance();
            else
                this.pTracer = aTracer;
            // The object is registered before the map is created, and getProtocolLoaded's null
            // check covers that window.
            CMBeanLoader.getMBeanServer().addMBean(this);
            this.pListProtocolDefs = new HashMap();
        }

        private void addProtocolDef(int aProtocolNum) //throws CCommException
        {
            CProtocolDef mProtol = null;
            if (this.pTracer == null)
                mProtol = new CProtocolDef(java.lang.Integer.valueOf(aProtocolNum));
            else
                mProtol = new CProtocolDef(java.lang.Integer.valueOf(aProtocolNum), this.pTracer);
            // Loading runs before put, so the map only ever holds definitions whose load
            // completed.
            mProtol.loadDefsProp();
            this.pListProtocolDefs.put(java.lang.Integer.valueOf(aProtocolNum), mProtol);
        }
    }
}
