/*
 * Keeps the process-wide pool of CActionSender threads as a single static instance, built in the
 * static constructor, with a CActionSenderStatck as its stack. getSender takes a sender from that
 * stack. removeSenderForClient looks up a sender by a client's hash code in a static table, then
 * stops it, wakes it and removes it. toXml and toMultiLineXml report the pool as an XML document:
 * the root element here and the stack details from the stack class.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util.jmx;
using com.lornetro.x3.comm.util.pool;

namespace com.lornetro.x3.comm.util
{
    [JmxGenerate]
    public class CActionSenderPool : CPoolCore
    {
        // Methods
        private string toFormatedXml(CLDomOutputFormat aFormat)
        {
            CLDomDocument buildDocReply = this.buildDocReply();
            ((CActionSenderStatck)this.getStack()).addXmlInfos(buildDocReply.getDocumentElement());
            return buildDocReply.serialize(aFormat);
        }
        private CLDomDocument buildDocReply()
        {
            // The pool is built with a null tracer; when pTracer is null the document falls back
            // to the shared null tracer.
            ITracer aiTracer = this.pTracer == null ? CTracerNull.getInstance() : this.pTracer;
            CLDomDocument cLDomDocument = new CLDomDocument(aiTracer);
            CLDomElement element = (CLDomElement)cLDomDocument.createElement("actionsenderpool");
            element.setAttribute("stamp", CDuration.getStampInStr());
            cLDomDocument.appendChild(element);
            return cLDomDocument;
        }
        public static void initTracer(ITracer aTracer)
        {
            CActionSenderPool.sCActionSenderDistributor.setTracer(aTracer);
        }
        public static CActionSender removeSenderForClient(CCommClientBase aClient)
        {
            // The table is keyed by the client's GetHashCode value, boxed as an Integer, so a
            // lookup finds only a sender stored under that same hash.
            CActionSender cActionSender = (CActionSender)CActionSenderPool.pListActionSender.get(java.lang.Integer.valueOf(aClient.GetHashCode()));
            if (cActionSender != null)
            {
                // Stop is set before waking, so the thread sees the stop when it resumes.
                cActionSender.setStop(true);
                cActionSender.braekWaiting();
                CActionSenderPool.pListActionSender.remove(java.lang.Integer.valueOf(aClient.GetHashCode()));
            }
            return cActionSender;
        }
        virtual public string toXml()
        {
            return this.toFormatedXml(CLDomOutputFormat.getOutputFormatForSubTree());
        }
        virtual public string toMultiLineXml()
        {
            return this.toFormatedXml(new CLDomOutputFormat(true, true));
        }
        public static CActionSender getSender()
        {
            // getElem on the stack; the stack's newActionElem builds a new sender when the stack
            // gives none.
            return (CActionSender)CActionSenderPool.sCActionSenderDistributor.getStack().getElem();
        }
        public static CActionSenderPool getActionSenderPool()
        {
            // The static constructor has already set the instance, so this normally returns the
            // existing pool.
            return CActionSenderPool.sCActionSenderDistributor != null ? CActionSenderPool.sCActionSenderDistributor : (CActionSenderPool.sCActionSenderDistributor = new CActionSenderPool());
        }
        private CActionSenderPool() : base(CTracerNull.getInstance())
        {
            this.setPoolStack(new CActionSenderStatck(this));
        }
        static CActionSenderPool()
        {
            CActionSenderPool.sCActionSenderDistributor = new CActionSenderPool();
            CActionSenderPool.pListActionSender = new java.util.Hashtable();
        }
        private static CActionSenderPool sCActionSenderDistributor;
        private static java.util.Map pListActionSender;
        internal const string TAG_ASPOOL = "actionsenderpool";
    }
}
