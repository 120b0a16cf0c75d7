/*
 * Holds the answer to a UI call as a response code string plus an optional list of id/value
 * properties, and converts it into a CSegmentReplyProperties. The shared OK and KO instances are
 * built once in the static constructor with the null tracer. newNoResponse and newOK(tracer)
 * instead return fresh instances bound to the caller's tracer. The property list is created lazily
 * by the first addProperty, and size and hasProperty treat a missing list as empty.
 */
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro
{
    public class CLornetroCallUiReply : java.lang.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
        /// <summary>
        /// Shared instance with response "0". Any property added to it is seen by every caller that
        /// uses KO.
        /// </summary>
        public static CLornetroCallUiReply KO;
        /// <summary>
        /// Response value meaning that no answer is sent; getSegmentReplyProperties then leaves out
        /// the action-id entry.
        /// </summary>
        private const string CALLUI_NO_RESPONSE = "-1";

        private const string CALLUI_RESPONSE_NOTOK = "0";

        private const string CALLUI_RESPONSE_OK = "1";

        private const string LABEL_RESPONSE = "Response";

        public static CLornetroCallUiReply OK;


        /// <summary>
        /// Stays null until the first addProperty call, which avoids creating a list for replies
        /// that carry no properties.
        /// </summary>
        internal ArrayList pProperties;

        internal string pResponse;

        internal com.lornetro.tracecli.ITracer pTracer;


        static CLornetroCallUiReply()
        {
            KO = newKO();
            OK = newOK();
        }

        internal CLornetroCallUiReply(com.lornetro.tracecli.ITracer aTracer, System.String aResponse) : base()
        {
            pProperties = null;
            pTracer = aTracer;
            pResponse = aResponse;
        }

        private ArrayList getProperties()
        {
            if (pProperties == null)
            {
                pProperties = new ArrayList();
            }
            return pProperties;
        }

        private int size()
        {
            // Returns 0 both when the list was never created and when it is empty.
            return !hasProperty() ? 0 : pProperties.size();
        }

        private bool hasProperty()
        {
            return (pProperties != null && pProperties.size() > 0);
        }

        /// <summary>
        /// Copies each property id and value into the segment, in the order they were added.
        /// </summary>
        private void copyInReplyProperties(com.lornetro.x3.comm.protocol.CSegmentReplyProperties aSegmentReplyProperties)
        {
            int num = size();
            for (int i = 0; i < num; i++)
            {
                CProperty cProperty = (CProperty)pProperties.get(i);
                aSegmentReplyProperties.addProperty(cProperty.getId(), cProperty.getValue());
            }
        }

        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_RESPONSE, pResponse);
            return aSB;
        }

        private static CLornetroCallUiReply newKO()
        {
            return new CLornetroCallUiReply(com.lornetro.tracecli.CTracerNull.getInstance(), CALLUI_RESPONSE_NOTOK);
        }

        private static CLornetroCallUiReply newOK()
        {
            return new CLornetroCallUiReply(com.lornetro.tracecli.CTracerNull.getInstance(), CALLUI_RESPONSE_OK);
        }

        public static CLornetroCallUiReply newNoResponse(com.lornetro.tracecli.ITracer aTracer)
        {
            return new CLornetroCallUiReply(aTracer, CALLUI_NO_RESPONSE);
        }

        internal static CLornetroCallUiReply newOK(com.lornetro.tracecli.ITracer aTracer)
        {
            return new CLornetroCallUiReply(aTracer, CALLUI_RESPONSE_OK);
        }

        public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
        {
            aTB.appendDescr(LABEL_RESPONSE, new[] { pResponse });
            return aTB;
        }

        public virtual void addProperty(string aId, string aValue)
        {
            getProperties().add(new CProperty(aId, aValue));
        }

        internal virtual string getResponse()
        {
            return pResponse;
        }

        /// <summary>
        /// For example, response "1" with action id "A" and one property (x, y) gives entries A=1
        /// and then x=y. With response "-1", only x=y is added, and with no properties the segment
        /// holds nothing. The segment uses this reply's own tracer.
        /// </summary>
        internal virtual com.lornetro.x3.comm.protocol.CSegmentReplyProperties getSegmentReplyProperties(com.lornetro.tracecli.ITracer aTracer, string aActionId)
        {
            com.lornetro.x3.comm.protocol.CSegmentReplyProperties cSegmentReplyProperties = new com.lornetro.x3.comm.protocol.CSegmentReplyProperties(pTracer, true);
            if (!CALLUI_NO_RESPONSE.Equals(pResponse))
            {
                cSegmentReplyProperties.addProperty(aActionId, pResponse);
            }
            if (hasProperty())
            {
                copyInReplyProperties(cSegmentReplyProperties);
            }
            return cSegmentReplyProperties;
        }

        public virtual string toStringDescr()
        {
            // The 64 returned by getLengthOfDescr is only the builder's starting capacity; longer
            // descriptions still fit because the builder grows.
            return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
        }
        public virtual int getLengthOfDescr()
        {
            return 64;
        }

    }

}
