/*
 * Acts as a server-side socket connection that reads incoming segments, hands action segments to a
 * session object to run, and writes protocol segments back. Each writer looks up a node definition
 * by numeric id in the protocol definitions for a protocol number, builds a segment from it,
 * traces it and then writes it. The result writers use the lower of the session's and the remote
 * side's protocol numbers and fill only as many extension slots as that node definition declares,
 * then send a closing segment. An exception reported to this connection makes the session drop it.
 */
namespace com.lornetro.x3.comm.server.lornetro {
    [com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
    public class CLornetroConnServer : CX3ConnServer, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber, com.lornetro.util.IIdentifiable {
        // Holds the same text as the usage name the constructor passes to the base class as a
        // literal.
        internal const string USAGE_SRV_LORNETRO = "SrvLornetro";
        // Set once in the constructor and used for action execution, for the local protocol number
        // and version, and for removal when the connection fails.
        private readonly CSession pLornetroSession;
        internal virtual CSession getLornetroSession() {
            return pLornetroSession;
        }
        // Sends a result that carries no error information, with the caller's result, parameter
        // table and debug info.
        internal virtual void writeNDRESULT(com.lornetro.x3.comm.protocol.CStructResu aResult, java.util.ArrayList aParamsTbl, java.util.ArrayList aDebugInfo) {
            writeNDRESULT(new CNdresultError(), aResult, aParamsTbl, aDebugInfo);
            return;
        }
        [System.Obsolete]
        [java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        internal virtual void writeNDRESULT(System.Exception aE) {
            // Java exceptions raised while writing are traced and swallowed; anything that does
            // not map to a Java exception is rethrown unchanged.
            try {
                // Goes through the obsolete path, whose debug slot is filled with four null
                // results.
                writeNDRESULT(new CNdresultError(aE));
            } catch (System.Exception ex) {
                java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null) throw;
                pTracer.trace(this, e);
            }
        }
        internal virtual void writeNDRESULT(System.Exception aE, java.util.ArrayList aDebugInfo) {
            try {
                // Unlike the single-argument overload, this path carries the caller's debug info
                // instead of the four null results.
                writeNDRESULT(new CNdresultError(aE), aDebugInfo);
            } catch (System.Exception ex) {
                java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null) throw;
                pTracer.trace(this, e);
            }
        }
        internal CLornetroConnServer(com.lornetro.tracecli.ITracer aTracer, java.net.Socket aSocket, com.lornetro.x3.comm.protocol.CConnDeamon aDeamon, CSession aLornetroSession) : base(aTracer, com.lornetro.x3.comm.protocol.ESegmentKind.kh, aSocket, aDeamon, "SrvLornetro") {
            pLornetroSession = aLornetroSession;
            // The connection adds itself to the daemon's list during construction, so it is listed
            // before startServer is ever called.
            aDeamon.addConnInList(this);
            // The description is built only when debug tracing is on; the trace buffer is popped
            // from the tracer and pushed back after use.
            if (getTracer().isTraceDebugOn()) {
                com.lornetro.tracecli.CTraceBuffer traceBuffer = getTracer().popTraceBuffer();
                traceBuffer.appendConstructorName();
                addDescrInTB(traceBuffer);
                getTracer().trace(this, 9, traceBuffer);
                getTracer().pushTraceBuffer(traceBuffer);
            }
            return;
        }
        internal virtual void writeND_CLT() {
            // Looked up with the remote side's protocol number only, not the session's.
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(getRemoteProtocolNum()).findNode(pTracer, 922880);
            com.lornetro.x3.comm.protocol.CSegmentNode segment = new com.lornetro.x3.comm.protocol.CSegmentNode(pTracer, defNode);
            traceWriteSegment(segment);
            writeSegment(segment);
            return;
        }
        public override void startServer() {
            base.startServer();
            return;
        }
        public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB) {
            base.addDescrInTB(aTB);
            return aTB;
        }
        public override int getLengthOfDescr() {
            // Used as the initial capacity of the builder in toStringDescr; a longer description
            // still fits because the builder grows.
            return 256;
        }
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB) {
            base.addDescrInSB(aSB);
            return aSB;
        }
        internal virtual void writeND_SLF(string aVersionRuntime, int aVersionProtocol) {
            // Uses the protocol number given by the caller rather than the remote one.
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aVersionProtocol).findNode(pTracer, 1182720);
            com.lornetro.x3.comm.protocol.CSegmentNodeExtended segment = new com.lornetro.x3.comm.protocol.CSegmentNodeExtended(pTracer, defNode);
            java.util.ArrayList values = new java.util.ArrayList();
            // All four values go into one extension as key=value strings; for example, version
            // "R1" and protocol 5 give "Version=R1" and "Protocol=5".
            values.@add("UIAction=SetTechnoVers");
            values.@add("Id=7");
            values.@add(new java.lang.StringBuilder().append("Version=").append(aVersionRuntime).toString());
            values.@add(new java.lang.StringBuilder().append("Protocol=").append(java.lang.String.valueOf(aVersionProtocol)).toString());
            java.util.ArrayList extendsValues = new java.util.ArrayList();
            extendsValues.@add(values);
            segment.setExtendsValues(extendsValues);
            traceWriteSegment(segment);
            // The next read kind is pushed before the segment is written, so it is already set
            // when any reply is read.
            pushKindOfReadSeg(com.lornetro.x3.comm.protocol.ESegmentKind.kl);
            writeSegment(segment);
            return;
        }
        [System.Obsolete]
        [java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        internal virtual void writeNDRESULT(CNdresultError aNdresultError, com.lornetro.x3.comm.protocol.CStructResu aResult, java.util.ArrayList aParamsTbl) {
            int protocolNum = getLornetroSession().getProtocolNum();
            // Picks the lower of the two numbers; a session at 5 talking to a remote side at 3
            // uses definition 3.
            if (protocolNum > getRemoteProtocolNum()) {
                protocolNum = getRemoteProtocolNum();
            }
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(protocolNum).findNode(pTracer, 1245440);
            // The number of extension slots the chosen definition declares decides how many values
            // are attached below.
            int extendsCount = defNode.getDefinitionExtends().size();
            com.lornetro.x3.comm.protocol.CSegmentNodeExtended segment = new com.lornetro.x3.comm.protocol.CSegmentNodeExtended(pTracer, defNode);
            java.util.ArrayList args = new java.util.ArrayList();
            args.@add("A,@,@0");
            aNdresultError.addErrInfosInArray(args);
            segment.setArgsValues(args);
            java.util.ArrayList debugInfo = new java.util.ArrayList();
            // Four null results stand in for debug info on this obsolete path.
            debugInfo.@add(com.lornetro.x3.comm.protocol.CStructResu.getResuNull(pTracer));
            debugInfo.@add(com.lornetro.x3.comm.protocol.CStructResu.getResuNull(pTracer));
            debugInfo.@add(com.lornetro.x3.comm.protocol.CStructResu.getResuNull(pTracer));
            debugInfo.@add(com.lornetro.x3.comm.protocol.CStructResu.getResuNull(pTracer));
            java.util.ArrayList extendsValues = new java.util.ArrayList();
            int index = 0;
            // Post-increment maps slots in a fixed order: slot 0 gets the result, slot 1 the
            // parameter table, slot 2 the debug info. With a count of 2 the debug info is dropped;
            // with 0 nothing is attached.
            if (extendsCount > index++) {
                extendsValues.@add(aResult);
            }
            if (extendsCount > index++) {
                extendsValues.@add(aParamsTbl);
            }
            if (extendsCount > index++) {
                extendsValues.@add(debugInfo);
            }
            segment.setExtendsValues(extendsValues);
            traceWriteSegment(segment);
            writeSegment(segment);
            // A closing segment always follows the result segment.
            writeNDGIST();
            return;
        }
        // Main result writer that every other result overload except the obsolete three-table one
        // ends up calling.
        internal virtual void writeNDRESULT(CNdresultError aNdresultError, com.lornetro.x3.comm.protocol.CStructResu aResult, java.util.ArrayList aParamsTbl, java.util.ArrayList aDebugInfo) {
            int protocolNum = pLornetroSession.getProtocolNum();
            if (protocolNum > getRemoteProtocolNum()) {
                protocolNum = getRemoteProtocolNum();
            }
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(protocolNum).findNode(pTracer, 1245440);
            int extendsCount = defNode.getDefinitionExtends().size();
            com.lornetro.x3.comm.protocol.CSegmentNodeExtended segment = new com.lornetro.x3.comm.protocol.CSegmentNodeExtended(pTracer, defNode);
            java.util.ArrayList args = new java.util.ArrayList();
            args.@add("A,@,@0");
            // The error information is appended after the fixed first argument, so its position in
            // the argument list depends on that first entry.
            aNdresultError.addErrInfosInArray(args);
            segment.setArgsValues(args);
            java.util.ArrayList extendsValues = new java.util.ArrayList();
            int index = 0;
            // Same slot order as the obsolete overload: result, parameter table, debug info, cut
            // off at the definition's extension count.
            if (extendsCount > index++) {
                extendsValues.@add(aResult);
            }
            if (extendsCount > index++) {
                extendsValues.@add(aParamsTbl);
            }
            if (extendsCount > index++) {
                extendsValues.@add(aDebugInfo);
            }
            segment.setExtendsValues(extendsValues);
            traceWriteSegment(segment);
            writeSegment(segment);
            writeNDGIST();
            return;
        }
        internal virtual void writeNDGIST() {
            // Looked up with the remote protocol number, even when the preceding result used a
            // lower session number.
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(getRemoteProtocolNum()).findNode(pTracer, 925184);
            com.lornetro.x3.comm.protocol.CSegmentNode segment = new com.lornetro.x3.comm.protocol.CSegmentNode(pTracer, defNode);
            java.util.ArrayList args = new java.util.ArrayList();
            args.@add("A,@,@0");
            segment.setArgsValues(args);
            traceWriteSegment(segment);
            writeSegment(segment);
            return;
        }
        [System.Obsolete]
        [java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        internal virtual void writeNDRESULT(CNdresultError aNdresultError) {
            // Sends a null result with an empty parameter table.
            java.util.ArrayList paramsTbl = new java.util.ArrayList();
            writeNDRESULT(aNdresultError, com.lornetro.x3.comm.protocol.CStructResu.RESU_NULL, paramsTbl);
            return;
        }
        internal virtual void writeNDRESULT(CNdresultError aNdresultError, java.util.ArrayList debugInfo) {
            // A fresh empty parameter table is passed each time, so the callee never gets a shared
            // list.
            java.util.ArrayList paramsTbl = new java.util.ArrayList();
            writeNDRESULT(aNdresultError, com.lornetro.x3.comm.protocol.CStructResu.RESU_NULL, paramsTbl, debugInfo);
            return;
        }
        public virtual string getIdObservable() {
            // Joins the simple class name and the id with an underscore; an id of 12 gives
            // "CLornetroConnServer_12".
            return new java.lang.StringBuilder().append(java.lang.Object.instancehelper_getClass(this).getSimpleName()).append('_').append(getId()).toString();
        }
        public override bool listenException(System.Exception e) {
            base.listenException(e);
            // After base handling, the session removes this connection; the method returns true
            // whatever the exception was.
            pLornetroSession.removeMeWhitoutError();
            return true;
        }
        public override bool listenSegment(com.lornetro.x3.comm.protocol.CSegment aSegment) {
            traceReadSegment(aSegment);
            // Only action segments are accepted; any other kind raises a CANT_READ exception that
            // names the segment's class.
            if (aSegment.isSegmentAction()) {
                com.lornetro.x3.comm.protocol.CSegmentAction action = (com.lornetro.x3.comm.protocol.CSegmentAction)aSegment;
                try {
                    // The session decides whether the action is accepted; a false return is turned
                    // into a CANT_READ exception carrying the action id.
                    bool accepted = pLornetroSession.execAction(action);
                    if (!accepted) {
                        throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, new java.lang.StringBuilder().append("Kind of action [").append(action.getId()).append("]not accepted.").toString());
                    }
                } catch (System.Exception ex) {
                    java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                    if (e == null) throw;
                    string message = new java.lang.StringBuilder().append("Kind of action [").append(action.getId()).append("] execAction").toString();
                    // A Java exception from running the action is rewrapped as CANT_READ with the
                    // action id in the message and the original exception passed along.
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message, new object[] { e });
                }
            } else {
                string message = new java.lang.StringBuilder().append("Kind of segment [").append(java.lang.Object.instancehelper_getClass(aSegment).getSimpleName()).append("]not accepted.").toString();
                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, message);
            }
            return true;
        }
        public override void run() {
            // The thread's context class loader is wrapped before the read loop starts, so code
            // run from actions loads classes through CLornetroClassLoader.
            setContextClassLoader(new CLornetroClassLoader(getTracer(), getContextClassLoader()));
            // The base read loop starts only after the class loader is replaced.
            base.run();
            return;
        }
        public override string toStringDescr() {
            // Builds the description in a builder sized by getLengthOfDescr.
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
        internal virtual void writeND_GFD(string aInfoId) {
            // The given id is the only value and fills a single extension.
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(getRemoteProtocolNum()).findNode(pTracer, 1182464);
            com.lornetro.x3.comm.protocol.CSegmentNodeExtended segment = new com.lornetro.x3.comm.protocol.CSegmentNodeExtended(pTracer, defNode);
            java.util.ArrayList values = new java.util.ArrayList();
            values.@add(aInfoId);
            java.util.ArrayList extendsValues = new java.util.ArrayList();
            extendsValues.@add(values);
            segment.setExtendsValues(extendsValues);
            traceWriteSegment(segment);
            // As in writeND_SLF, the next read kind is pushed before the write.
            pushKindOfReadSeg(com.lornetro.x3.comm.protocol.ESegmentKind.kl);
            writeSegment(segment);
            return;
        }
        internal virtual void writeND_SLF() {
            // Takes the version and protocol number from the session, not from the remote side.
            string version = pLornetroSession.getVersion();
            int protocolNum = pLornetroSession.getProtocolNum();
            writeND_SLF(version, protocolNum);
            return;
        }
        internal virtual void writeNDDEB() {
            // Sends a bare node segment with no arguments or extensions.
            com.lornetro.x3.comm.protocol.defs.CDefNode defNode = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(getRemoteProtocolNum()).findNode(pTracer, 917761);
            com.lornetro.x3.comm.protocol.CSegmentNode segment = new com.lornetro.x3.comm.protocol.CSegmentNode(pTracer, defNode);
            traceWriteSegment(segment);
            writeSegment(segment);
            return;
        }
        [System.Obsolete]
        [java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        internal virtual void writeNDRESULT(com.lornetro.x3.comm.protocol.CStructResu aResult, java.util.ArrayList aParamsTbl) {
            // Obsolete path that sends no error information and uses four null results as debug
            // info.
            writeNDRESULT(new CNdresultError(), aResult, aParamsTbl);
            return;
        }
        internal virtual void writePID(int aPID) {
            // Sends the process id as a binary segment built from its byte form instead of a node
            // definition.
            com.lornetro.x3.comm.protocol.CSegmentBinary segment = new com.lornetro.x3.comm.protocol.CSegmentBinary(getTracer(), true, com.lornetro.util.CBytesFacilities.intToBytes(aPID));
            traceWriteSegment(segment);
            writeSegment(segment);
            return;
        }
    }
}
