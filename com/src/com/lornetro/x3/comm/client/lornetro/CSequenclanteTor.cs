/*
 * Drives the start-up exchange of a session. runSequence stores the config and connection context,
 * maps the caller's session weight to an internal code, picks a server id from the security mode
 * and hands an ORDER_LORNETRO_START order to the base sequence. When that order is dispatched,
 * doCurrentOrder calls sendLornetroStartReq, which writes a newline-separated request of
 * connection fields and a context string as one binary segment. The reply comes back through
 * doCurrentReply to readReplyLornetroStart, while other orders and replies pass to the base class.
 * releaseRefs clears the stored config and context, which the send path shares with runSequence.
 */
using System;

namespace com.lornetro.x3.comm.client.lornetro
{
    /// <summary>
    /// Extends the base sequence with one extra order, ORDER_LORNETRO_START, by overriding the
    /// order dispatch, reply dispatch and order naming hooks.
    /// </summary>
    internal class CSequenclanteTor : com.lornetro.x3.comm.util.CSequenceAdxd, java.lang.Runnable
    {
        /// <summary>
        /// Every context string begins with this marker, followed by one of the session prefixes
        /// below, chosen by internal session code.
        /// </summary>
        private const string CONTEXT = "ADAPI:";

        private const string CONTEXT_ADAPIPUBLIC = "PUB:";

        private const string CONTEXT_INTRADON_PRIMARY = "NA1:";

        private const string CONTEXT_INTRADON_SECONDARY = "NA2:";

        private const string CONTEXT_PACKCLIENT_PRIMARY = "PC1:";

        private const string CONTEXT_TERMINAL_PRIMARY = "VT1:";

        /// <summary>
        /// Internal session codes written into the request. sessionWeigthToInternalSessionWeigth
        /// maps caller weights to these values, and any unmapped weight gives 0.
        /// </summary>
        private const int INTERNAL_SESSION_ADAPIPUBLIC = 12;

        private const int INTERNAL_SESSION_NATIVE_PRIMARY = 9;

        private const int INTERNAL_SESSION_NATIVE_SECONDARY = 10;

        private const int INTERNAL_SESSION_PACKCLIENT_BRIDGE = 15;

        private const int INTERNAL_SESSION_PACKCLIENT_ECLIPSE = 14;

        private const int INTERNAL_SESSION_PACKCLIENT_PRIMARY = 17;

        private const int INTERNAL_SESSION_TERMINAL_PRIMARY = 13;

        /// <summary>
        /// Order id and its trace label. order2String maps the id to the label, and doCurrentOrder
        /// and doCurrentReply test for this id.
        /// </summary>
        protected internal const string LIB_ORDER_LORNETRO_START = "LORNETRO_START";

        protected internal const int ORDER_LORNETRO_START = 200;

        /// <summary>
        /// Replacement text for passwords in traced requests; maskPasswords is called only on the
        /// trace path, so the bytes sent keep the real values.
        /// </summary>
        private const string MASKED_SECRET = "********";

        /// <summary>
        /// Set by runSequence and read by sendLornetroStartReq and buildContext, so they must be
        /// set before a start order is sent.
        /// </summary>
        private CLornetroConfig pLornetroConfig;

        private CLornetroContext pLornetroConnect;

        /// <summary>
        /// Holds the internal code, not the caller's weight; it selects the context prefix and is
        /// also written as a line of the request.
        /// </summary>
        private int pSessionWeight;

        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 109, 130, 159, 30, 164, 164, 164, 196, 196, 196, 164 })]
        internal static int sessionWeigthToInternalSessionWeigth(int aSessionWeight)
        {
            // Maps caller weights to internal codes, for example 11 gives 9 and 47 gives 15. Any
            // other weight, including 0 or a negative one, gives 0.
            switch (aSessionWeight)
            {
                case 11:
                    return INTERNAL_SESSION_NATIVE_PRIMARY;

                case 12:
                    return INTERNAL_SESSION_NATIVE_SECONDARY;

                case 21:
                    return INTERNAL_SESSION_ADAPIPUBLIC;

                case 31:
                    return INTERNAL_SESSION_TERMINAL_PRIMARY;

                case 41:
                    return INTERNAL_SESSION_PACKCLIENT_PRIMARY;

                case 46:
                    return INTERNAL_SESSION_PACKCLIENT_ECLIPSE;

                case 47:
                    return INTERNAL_SESSION_PACKCLIENT_BRIDGE;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Appends ADAPI: and then a session prefix to the given builder, and returns the same
        /// builder so calls can chain; code 13 yields ADAPI:VT1:. Only codes 9, 10, 12, 13 and 17
        /// have a prefix. Codes 14, 15, 0 and any other code get ???; so weights 46 and 47 land
        /// there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 119, 162, 141, 159, 17, 109, 163, 109, 163, 109, 195, 109, 163, 109, 163, 173 })]
        internal static java.lang.StringBuilder addContextPrefixInSB(java.lang.StringBuilder wSB, int aInternalSessionWeight)
        {
            wSB.append(CONTEXT);
            switch (aInternalSessionWeight)
            {
                case 9:
                    {
                        wSB.append(CONTEXT_INTRADON_PRIMARY);
                        break;
                    }

                case 10:
                    {
                        wSB.append(CONTEXT_INTRADON_SECONDARY);
                        break;
                    }

                case 13:
                    {
                        wSB.append(CONTEXT_TERMINAL_PRIMARY);
                        break;
                    }

                case 17:
                    {
                        wSB.append(CONTEXT_PACKCLIENT_PRIMARY);
                        break;
                    }

                case 12:
                    {
                        wSB.append(CONTEXT_ADAPIPUBLIC);
                        break;
                    }

                default:
                    {
                        wSB.append("???;");
                        break;
                    }
            }

            return wSB;
        }

        /// <summary>
        /// Passes all arguments through to the base sequence. The config, context and weight fields
        /// stay unset until runSequence.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 95, 98, 110 })]
        public CSequenclanteTor(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout)
            : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
        {
        }

        /// <summary>
        /// Returns whatever the base sequence returns for the start order, and a CCommException
        /// from it propagates to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 71, 130, 104, 104, 141, 104, 99, 159, 7, 100, 131, 103, 131, 103, 163, 227, 69, 106, 45 })]
        public virtual com.lornetro.x3.comm.util.CCommReply runSequence(CLornetroConfig aLornetroConfig, CLornetroContext aLornetroConnect, int aSessionWeight, com.lornetro.x3.comm.util.CCommReply aReply)
        {
            // These fields must be set before base.runSequence. The send path reads them when
            // ORDER_LORNETRO_START is dispatched through doCurrentOrder.
            this.pLornetroConfig = aLornetroConfig;
            this.pLornetroConnect = aLornetroConnect;
            this.pSessionWeight = sessionWeigthToInternalSessionWeigth(aSessionWeight);
            com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE wSecuredMode;
            // The server type depends on the security mode: oo gives 107, op gives 207, oq gives
            // SERVER_LORNETRO_SECURE_ID_SYRACUSE, and any other mode keeps 7.
            int wServerId = 7;
            wSecuredMode = aLornetroConfig.getSecuredConnectionMode();
            if (wSecuredMode == com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.oo)
            {
                wServerId = 107;
            }
            else if (wSecuredMode == com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.op)
            {
                wServerId = 207;
            }
            else if (wSecuredMode == com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.oq)
            {
                wServerId = SERVER_LORNETRO_SECURE_ID_SYRACUSE;
            }
            else
            {
                wServerId = 7;
            }

            // The OS credentials go to the base sequence with the server id, and the same OS user
            // and password are written again inside the start request.
            return base.runSequence(wServerId, aLornetroConnect.getOSUserId(), aLornetroConnect.getOSPassword(), ORDER_LORNETRO_START, aReply);
        }

        /// <summary>
        /// Fields are separated only by line ends and carry no names, so the order of these appends
        /// is the layout of the request, and moving or adding a line shifts every later field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 53, 130, 236, 69, 154, 154, 154, 154, 154, 154, 103, 109, 145, 110, 168, 133, 110, 110, 187, 159, 5, 144, 154, 154, 154, 149, 138, 186, 154, 154, 145, 159, 3, 137, 127, 1, 110, 110, 110, 126, 113, 206, 132, 223, 9, 227, 61, 131, 244, 70, 241, 69, 159, 5, 108 })]
        internal virtual void sendLornetroStartReq()
        {
            // 384 is only the starting capacity; the builder grows if the fields are longer.
            java.lang.StringBuilder wRequestSB = new java.lang.StringBuilder(384);
            wRequestSB.append(pLornetroConnect.getX3FolderCnx()).append('\n');
            wRequestSB.append(getCommClient().getRemoteProtocolNumSrv()).append('\n');
            wRequestSB.append(pLornetroConnect.getX3Language()).append('\n');
            wRequestSB.append(pLornetroConnect.getX3UserId()).append('\n');
            wRequestSB.append(pLornetroConnect.getX3Password()).append('\n');
            wRequestSB.append(pLornetroConnect.getX3Date()).append('\n');

            // The context limit defaults to 250 characters and can be overridden by the
            // contextMaxSize system property. A non-numeric value makes parseInt throw
            // NumberFormatException, which is not caught here.
            int wContextMaxSize = 250;
            if (java.lang.System.getProperty("contextMaxSize") != null)
            {
                wContextMaxSize = java.lang.Integer.parseInt(java.lang.System.getProperty("contextMaxSize"));
            }

            string wAdxCtxParams = buildContext(pSessionWeight);
            int wContextLength = wAdxCtxParams.Length;
            int wInfoIndex = java.lang.String.instancehelper_indexOf(wAdxCtxParams, "info=");
            // The context is cut only when it is at least the limit long and contains info=. With
            // a limit of 250 and a 260-character context whose first info= starts at 200, the 55
            // characters from 205 on go to the client, and the context becomes its first 200
            // characters plus info=overflow, 213 in all. A long context without info= is sent
            // whole.
            if (wContextLength >= wContextMaxSize && wInfoIndex >= 0)
            {
                CLornetroClient wLornetroClient = getCommClient() as CLornetroClient;
                if (wLornetroClient != null)
                {
                    // The + 5 skips the five characters of "info=", so only the value after it is
                    // kept. The value is stored only when the comm client is a CLornetroClient;
                    // for any other client it is dropped, but the context is still cut.
                    wLornetroClient.setOverFlowInfo(java.lang.String.instancehelper_substring(wAdxCtxParams, wInfoIndex + 5));
                }

                // Everything from the first info= on is replaced, including any parameters that
                // followed its value.
                wAdxCtxParams = new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(wAdxCtxParams, 0, wInfoIndex)).append("info=overflow").toString();
            }

            wRequestSB.append(wAdxCtxParams).append('\n');
            wRequestSB.append(pLornetroConnect.getX3ServerPort()).append('\n');
            wRequestSB.append(pLornetroConnect.getOSUserId()).append('\n');
            wRequestSB.append(pLornetroConnect.getOSPassword()).append('\n');
            // The internal code is sent here, not the weight the caller passed.
            wRequestSB.append(pSessionWeight).append('\n');
            // Writes an empty line, so this field is always blank.
            wRequestSB.append('\n');
            wRequestSB.append(pLornetroConnect.getX3RuntimeTraceOptions()).append('\n');
            wRequestSB.append(pLornetroConfig.getRuntimeActiveHost()).append('\n');
            wRequestSB.append(pLornetroConfig.getRuntimeActivePort()).append('\n');
            // A fixed 0 comes first, then 1 if the runtime is on and 0 if it is not.
            wRequestSB.append('0').append('\n');
            wRequestSB.append(!pLornetroConfig.isRuntimeOn() ? '0' : '1').append('\n');
            string wRequest = wRequestSB.toString();
            com.lornetro.tracecli.CTraceBuffer wSB;
            // The request is traced only when the sender marks this connection for tracing and
            // level 9 is enabled. Both passwords are masked before the hex encoding.
            if (pSender.mustTraceThisConnection() && pTracer.traceLevelFilter(9))
            {
                wSB = pTracer.popTraceBuffer();
                wSB.appendMethodName("sendLornetroStartReq");
                wSB.append("BinarySegment");
                wSB.appendDescr("Request", new string[] { com.lornetro.util.CStringFacilities.binCharInString2Hexa(maskPasswords(wRequest)) });
                pTracer.trace(this, 9, wSB);
                pTracer.pushTraceBuffer(wSB);
            }

            byte[] wBinData;
            try
            {
                // Encodes as UTF-8, so the segment can be longer than the character count when
                // fields hold non-ASCII text. An encoding failure is rethrown as a CCommException
                // with CANT_SEND.
                wBinData = java.lang.String.instancehelper_getBytes(wRequest, "UTF-8");
            }
            catch (java.lang.Exception wException)
            {
                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_SEND, wException, "can't build LornetroStartReq");
            }

            // Steps run in a fixed order. The read kind is set before the segment is written, and
            // reading is unlocked only after the write. readReplyLornetroStart locks it again when
            // the reply arrives.
            pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGNODE);
            pSender.writeSegment(new com.lornetro.x3.comm.protocol.CSegmentBinary(pTracer, pSender.mustTraceThisConnection(), wBinData));
            pSender.unlockSegmentReading();
        }

        /// <summary>
        /// Masks the X3 password first and then the OS password, working on text that is already
        /// masked.
        /// </summary>
        private string maskPasswords(string aRequest)
        {
            string wMasked = maskSecret(aRequest, pLornetroConnect.getX3Password());
            return maskSecret(wMasked, pLornetroConnect.getOSPassword());
        }

        /// <summary>
        /// Replaces every occurrence, so any other field that contains the password text is masked
        /// too. A null text, or a null or empty secret, returns the text unchanged, which also
        /// keeps Replace from being given an empty pattern.
        /// </summary>
        private static string maskSecret(string aText, string aSecret)
        {
            if (aText == null || string.IsNullOrEmpty(aSecret))
            {
                return aText;
            }

            return aText.Replace(aSecret, MASKED_SECRET);
        }

        /// <summary>
        /// Reads nothing from the segment beyond tracing its description at level 1. It locks the
        /// segment reading that sendLornetroStartReq unlocked and returns 9 for any segment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 79, 98, 111, 109, 109, 124, 111, 237, 72, 140 })]
        protected internal virtual int readReplyLornetroStart(com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            com.lornetro.tracecli.CTraceBuffer wSB;
            if (pTracer.traceLevelFilter(1))
            {
                wSB = pTracer.popTraceBuffer();
                wSB.appendMethodName("readReplyLornetroStart");
                wSB.appendDescr("aSegment", new string[] { aSegment.toStringDescr() });
                pTracer.trace(this, 1, wSB);
                pTracer.pushTraceBuffer(wSB);
            }

            pSender.lockSegmentReading();
            return 9;
        }

        /// <summary>
        /// Yields the ADAPI: marker, the session prefix and the parameters from the config, in that
        /// order; for code 13 the result starts with ADAPI:VT1:.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 92, 66, 140, 169, 147 })]
        private string buildContext(int aInternalSessionWeight)
        {
            java.lang.StringBuilder wSB = new java.lang.StringBuilder(128);
            addContextPrefixInSB(wSB, aInternalSessionWeight);
            wSB.append(pLornetroConfig.buildaAdxCtxParams());
            return wSB.toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 89, 66, 181, 103, 163, 169 })]
        protected internal override void doCurrentOrder()
        {
            // Only ORDER_LORNETRO_START is handled here; all other orders go to the base sequence.
            // doCurrentReply and order2String follow the same split.
            if (getOrderToSend() == ORDER_LORNETRO_START)
            {
                sendLornetroStartReq();
            }
            else
            {
                base.doCurrentOrder();
            }
        }

        /// <summary>
        /// Routes by the order still pending, not by the segment's content, so any reply that
        /// arrives while the start order is pending is handled as its reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 86, 130, 181, 171 })]
        protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            if (getOrderToSend() == ORDER_LORNETRO_START)
            {
                return readReplyLornetroStart(aSegment);
            }

            return base.doCurrentReply(aSegment);
        }

        /// <summary>
        /// Id 200 maps to LORNETRO_START, and every other id is named by the base class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 82, 162, 144, 135 })]
        protected internal override string order2String(int aOrderId)
        {
            switch (aOrderId)
            {
                case ORDER_LORNETRO_START:
                    return LIB_ORDER_LORNETRO_START;

                default:
                    return base.order2String(aOrderId);
            }
        }

        /// <summary>
        /// Clears the config and context before the base cleanup, while pSessionWeight keeps its
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 73, 162, 104, 104, 105 })]
        protected internal override void releaseRefs()
        {
            this.pLornetroConfig = null;
            this.pLornetroConnect = null;
            base.releaseRefs();
        }
    }
}
