/*
 * Pool stack that creates CActionSender threads on demand and keeps a text log of each creation.
 * newActionElem builds a sender with the next index, records and traces its description, and
 * resets the empty-when-pop counter. addXmlInfos adds a "stack" element to the pool report,
 * holding the current stack size and one "event" element per logged creation.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.client.lornetro.pool;
using com.lornetro.x3.comm.util.pool;
using org.w3c.dom;

namespace com.lornetro.x3.comm.util
{
    internal class CActionSenderStatck : CPoolStack
    {
        // Methods
        private void trace(String aMethode, String aLine)
        {
            ITracer tracer = this.getPool().getTracer();
            // Nothing is built unless a tracer exists and has debug tracing on.
            if (tracer != null && tracer.isTraceDebugOn())
            {
                CTraceBuffer popTraceBuffer = tracer.popTraceBuffer();
                popTraceBuffer.appendMethodName(aMethode);
                popTraceBuffer.append(aLine);
                tracer.trace(this, 9, popTraceBuffer);
                tracer.pushTraceBuffer(popTraceBuffer);
            }
        }
        protected internal override CPoolObjectBase newActionElem()
        {
            int nexElemIdx = this.getNexElemIdx();
            CActionSender actionSender = null;
            try
            {
                actionSender = new CActionSender(this.getPool(), nexElemIdx, this, this.getNbEmptyWhenPop());
            }
            catch (CException exc)
            {
                // A CException from sender creation is rethrown as a CCommException with the same
                // cause text.
                throw new CCommException(exc.getCauseWhy(), exc);
            }
            String toStringDescr = actionSender.toStringDescr();
            // Entries are only ever added here, so the log grows by one per sender created.
            this.pEvents.add("newActionSender: " + toStringDescr);
            this.trace("newActionSender: ", toStringDescr);
            // The empty-when-pop count was already passed to the new sender, so it is reset only
            // after that.
            this.razNbEmptyWhenPop();
            return actionSender;
        }
        virtual internal void addXmlInfos(Element aRootElmt)
        {
            Element elmt = aRootElmt.getOwnerDocument().createElement("stack");
            aRootElmt.appendChild(elmt);
            // The stack is read as a Vector to get its current size, e.g. size="2" when two
            // senders are idle.
            elmt.setAttribute("size", java.lang.String.valueOf(((java.util.Vector)this.getStack()).size()));
            java.util.Iterator it = this.pEvents.iterator();
            while (it.hasNext())
            {
                Element eventElmt = aRootElmt.getOwnerDocument().createElement("event");
                elmt.appendChild(eventElmt);
                eventElmt.setTextContent((String)it.next());
            }
        }
        virtual internal void push(CActionSender aActionSender)
        {
            this.getStack().push(aActionSender);
        }
        internal CActionSenderStatck(CActionSenderPool aDistributor) : base(aDistributor)
        {
            this.pEvents = new java.util.ArrayList();
        }
        private java.util.List pEvents;
        internal const string ATTR_SIZE = "size";
        private const string MEHOD_NAS = "newActionSender: ";
        internal const string TAG_EVT = "event";
        internal const string TAG_STACK = "stack";
    }
}
