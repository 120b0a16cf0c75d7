/*
 * Implements console tester commands for protocol and client checks, each writing its output
 * through addLine. An adxwhat query builds a client from the loaded configuration document and
 * asks for one context. Dump and compare commands print protocol definitions (actions, nodes,
 * unmarshal functions) from the built-in lookups and from a CProtocolDef. Other commands parse
 * protocol numbers, list config files and build a sadfsq client. The sadfsq pool commands share
 * the single pSadfsqPool field: create fills it and refuses while it is set, destroy clears it,
 * and getsize and getstamp print only a message while it is null.
 */
#pragma warning disable 109
namespace com.lornetro.testers.x3.clients {
    using global::System;
    public partial class CTesterX3Clients : com.lornetro.util.tester.CConsoleTester, com.lornetro.x3.comm.protocol.ISegmentListner {
        /// <summary>
        /// Sends one adxwhat request and prints both the client configuration and the reply. Tokens
        /// are read in a fixed order: the context first, then an optional config id. Any failure,
        /// from config loading to the request, is reported as "adxwhat NOTOK" followed by the
        /// exception text, and the prompt is still shown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void displayAdxWhatGet(global::java.util.StringTokenizer aST) {
            // Declared outside the try so the finally block can reach it; it stays null if
            // anything throws before the constructor returns, and finally then skips end().
            com.lornetro.x3.comm.client.adxwhat.CAdxwhatClient lAdxWhatClient = default (com.lornetro.x3.comm.client.adxwhat.CAdxwhatClient);
            try {
                string lContext;
                // With no argument the queried context defaults to ADXDIR; a second token selects
                // a config file by id instead of DEFAULT_LORNETRO_CONFIG_FILENAME.
                lContext = "ADXDIR";
                if (aST.hasMoreTokens()) {
                    lContext = aST.nextToken();
                }
                string lAdxWhatConfigFile;
                lAdxWhatConfigFile = DEFAULT_LORNETRO_CONFIG_FILENAME;
                if (aST.hasMoreTokens()) {
                    // The token is passed through buildLornetroConfXmlId rather than being used
                    // directly as a file name.
                    lAdxWhatConfigFile = buildLornetroConfXmlId(((string)(aST.nextToken())));
                }
                // The config must be switched before the client reader is built, because
                // CTesterConfigLornetroClient reads pLornetroConfigDocument, which changeConfig is
                // expected to refresh.
                changeConfig(((string)(lAdxWhatConfigFile)));
                com.lornetro.testers.x3.clients.CTesterConfigLornetroClient lLornetroConfigClient;
                // The reader is built over whatever pLornetroConfigDocument holds after
                // changeConfig, so host, port and OS credentials all come from the selected
                // config.
                lLornetroConfigClient = new com.lornetro.testers.x3.clients.CTesterConfigLornetroClient(pTracer, pLornetroConfigDocument);
                com.lornetro.x3.comm.client.adxwhat.CAdxwhatConfig lAdxWhatConfig;
                lAdxWhatConfig = new com.lornetro.x3.comm.client.adxwhat.CAdxwhatConfig(pTracer);
                lAdxWhatConfig.setHost(((string)(lLornetroConfigClient.getLornetroContext().getServerHostname())));
                lAdxWhatConfig.setPort(lLornetroConfigClient.getLornetroContext().getServerPort());
                lAdxWhatConfig.setStandardTimeOuts();
                lAdxWhatConfig.setOsUser(((string)(lLornetroConfigClient.getLornetroContext().getOSUserId())));
                lAdxWhatConfig.setOsPass(((string)(lLornetroConfigClient.getLornetroContext().getOSPassword())));
                // Trace settings are stored as plain string key/value pairs, with the level given
                // as the text "9" rather than a number.
                lAdxWhatConfig.put("x3client.adxwhat.trace.chanel.on", "on");
                lAdxWhatConfig.put("x3client.adxwhat.trace.chanel.name", "ADXD");
                lAdxWhatConfig.put("x3client.adxwhat.trace.chanel.level", "9");
                // The "\n\t" separator combined with the leading tab indents every entry of the
                // full description by one tab.
                addLine(1, (('\t') + (((string)(lAdxWhatConfig.toStringDescrFull("\n\t"))))));
                lAdxWhatClient = new com.lornetro.x3.comm.client.adxwhat.CAdxwhatClient(pTracer, lAdxWhatConfig);
                // The context read from the first token (or ADXDIR) is the only argument of the
                // request; the reply is printed through its toStringDescr.
                addLine(1, ((string)(lAdxWhatClient.askAdxWhat(((string)(lContext))).toStringDescr())));
                lAdxWhatClient.end();
                addLineAndPrompt(1, "adxwhat OK");
            } catch(global::System.Exception lException) {
                addLineAndPrompt(1, (("adxwhat NOTOK\n") + (((string)(com.lornetro.util.CException.eInString(((global::System.Exception)(lException))))))));
            } finally {
                // Runs on both the success path and the failure path, so the client is ended even
                // when askAdxWhat throws.
                if (lAdxWhatClient != null) {
                    lAdxWhatClient.end();
                }
            }
        }

        /// <summary>
        /// Sets pExecAuto to true only while the base class executes the line and passes its result
        /// through unchanged. The finally block resets the flag even when base.execLine throws, so
        /// the flag never stays true after this call returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool execLine(string aLine) {
            try {
                pExecAuto = true;
                return base.execLine(aLine);
            } finally {
                pExecAuto = false;
            }
        }

        /// <summary>
        /// Prints an action as its id, kind text and lib, then one id/info/type triple per
        /// definition arg, then one type/info pair per extend, with a dashed separator after each
        /// list. Section headers are always printed, even when a list is missing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayActionNode(com.lornetro.x3.comm.protocol.defs.CDefAction wAction) {
            addLine(global::System.Convert.ToString((object) wAction.getId()));
            addLine(wAction.getKindLibInString());
            addLine(wAction.getLib());
            addLine("list of NodeArg");
            {
                int lArgIndex = 0;
                // The null test is part of the loop condition, so a null arg list prints zero
                // entries instead of throwing; the size is read again on every pass.
                for (; wAction.getDefinitionArgs() != null && lArgIndex < wAction.getDefinitionArgs().size(); lArgIndex++) {
                    com.lornetro.x3.comm.protocol.defs.CDefNodeArg lArg;
                    lArg = (com.lornetro.x3.comm.protocol.defs.CDefNodeArg)(wAction.getDefinitionArgs().get(lArgIndex));
                    addLine(lArg.getId());
                    addLine(lArg.getInfo());
                    addLine(lArg.getTypeInString());
                }
            }
            addLine("----------------------");
            addLine("list of NodeArgExtends");
            {
                int lExtendIndex = 0;
                // Same guard for extends: a null list leaves only the header and the separator.
                for (; wAction.getDefinitionExtends() != null && lExtendIndex < wAction.getDefinitionExtends().size(); lExtendIndex++) {
                    com.lornetro.x3.comm.protocol.defs.CDefNodeExtend lExtend;
                    lExtend = ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)(wAction.getDefinitionExtends().get(lExtendIndex)));
                    addLine(lExtend.getTypeInString());
                    addLine(lExtend.getInfo());
                }
            }
            addLine("----------------------");
        }

        /// <summary>
        /// Uses the same layout as displayActionNode, but the header block is longer: id, header
        /// size, hex id, CLI description, decoded id, kind and level. The parameter is a node even
        /// though it is named wAction.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayNode(com.lornetro.x3.comm.protocol.defs.CDefNode wAction) {
            addLine(global::System.Convert.ToString((object) wAction.getId()));
            addLine(global::System.Convert.ToString((object) wAction.getHeaderSize()));
            addLine(wAction.getHexIdInString());
            addLine(wAction.getCliDescription());
            addLine(wAction.getDecodedIdInString());
            addLine(wAction.getKindLibInString());
            addLine(wAction.getLevelInString());
            addLine("list of NodeArg");
            {
                int lArgIndex = 0;
                for (; wAction.getDefinitionArgs() != null && lArgIndex < wAction.getDefinitionArgs().size(); lArgIndex++) {
                    com.lornetro.x3.comm.protocol.defs.CDefNodeArg lArg;
                    lArg = (com.lornetro.x3.comm.protocol.defs.CDefNodeArg)(wAction.getDefinitionArgs().get(lArgIndex));
                    addLine(lArg.getId());
                    addLine(lArg.getInfo());
                    addLine(lArg.getTypeInString());
                }
            }
            addLine("----------------------");
            addLine("list of NodeArgExtends");
            {
                int lExtendIndex = 0;
                for (; wAction.getDefinitionExtends() != null && lExtendIndex < wAction.getDefinitionExtends().size(); lExtendIndex++) {
                    com.lornetro.x3.comm.protocol.defs.CDefNodeExtend lExtend;
                    lExtend = ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)(wAction.getDefinitionExtends().get(lExtendIndex)));
                    addLine(lExtend.getTypeInString());
                    addLine(lExtend.getInfo());
                }
            }
            addLine("----------------------");
        }

        /// <summary>
        /// Prints an unmarshal function as its def id and its two lengths, then its args. Unlike
        /// the other two dumps it has no extends section and no closing separator.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayUnMarshFunc(com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc wAction) {
            addLine(wAction.getDefId());
            addLine(global::System.Convert.ToString((object) wAction.getLengthOfDescr()));
            addLine(global::System.Convert.ToString((object) wAction.getLengthOfXml()));
            addLine("list of NodeArg");
            {
                int lArgIndex = 0;
                // Null-tolerant in the same way as the other dumps: a null arg list prints only
                // the "list of NodeArg" header.
                for (; wAction.getDefinitionArgs() != null && lArgIndex < wAction.getDefinitionArgs().size(); lArgIndex++) {
                    com.lornetro.x3.comm.protocol.defs.CDefNodeArg lArg;
                    lArg = (com.lornetro.x3.comm.protocol.defs.CDefNodeArg)(wAction.getDefinitionArgs().get(lArgIndex));
                    addLine(lArg.getId());
                    addLine(lArg.getInfo());
                    addLine(lArg.getTypeInString());
                }
            }
        }

        /// <summary>
        /// wElems chooses the category case-insensitively: "action", "node" or "unMarshFunc". Any
        /// other word prints nothing. Each matching definition in wProt prints one line holding its
        /// def id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayListNodeId(com.lornetro.x3.comm.protocol.defs2.CProtocolDef wProt, string wElems) {
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "action")) {
                {
                    int lActionIndex = 0;
                    for (; lActionIndex < wProt.getDefsActions().size(); lActionIndex++) {
                        com.lornetro.x3.comm.protocol.defs.CDefAction lAction;
                        lAction = ((com.lornetro.x3.comm.protocol.defs.CDefAction)(wProt.getDefsActions().get(lActionIndex)));
                        // Action and node def ids go through toString(), while unmarshal function
                        // ids are already strings and are only cast.
                        addLine(lAction.getDefId().toString());
                    }
                }
            } else {
                if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "node")) {
                    {
                        int lNodeIndex = 0;
                        for (; lNodeIndex < wProt.getDefsNodes().size(); lNodeIndex++) {
                            com.lornetro.x3.comm.protocol.defs.CDefNode lNode;
                            lNode = ((com.lornetro.x3.comm.protocol.defs.CDefNode)(wProt.getDefsNodes().get(lNodeIndex)));
                            addLine(lNode.getDefId().toString());
                        }
                    }
                } else {
                    if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "unMarshFunc")) {
                        {
                            int lUnMarshFuncIndex = 0;
                            for (; lUnMarshFuncIndex < wProt.getDefsUnMarshFunc().size(); lUnMarshFuncIndex++) {
                                com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc lUnMarshFunc;
                                lUnMarshFunc = ((com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc)(wProt.getDefsUnMarshFunc().get(lUnMarshFuncIndex)));
                                addLine(((string)(lUnMarshFunc.getDefId())));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the built-in ("old") and wProt ("new") definitions for one id so they can be
        /// compared. wElems2 is read differently per category: as a decimal number for actions, as
        /// hexadecimal for nodes, and as a raw name for unmarshal functions. A parse failure throws
        /// from Integer.parseInt and is not caught here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayCompareNodeId(com.lornetro.x3.comm.protocol.defs2.CProtocolDef wProt, string wElems, string wElems2) {
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "action")) {
                com.lornetro.x3.comm.protocol.defs.CDefAction lActionOldDef;
                // Decimal parse: "12" looks up action 12, while "0x0C" throws.
                lActionOldDef = com.lornetro.x3.comm.protocol.defs.CDefsActions.findAction(pTracer, global::java.lang.Integer.parseInt(wElems2));
                com.lornetro.x3.comm.protocol.defs.CDefAction lActionNewDef;
                // The same id is looked up in the built-in old definitions and in wProt, so both
                // dumps describe one element. A lookup that finds nothing prints only its header;
                // a result is passed to the
                // display method only when it was found.
                lActionNewDef = ((com.lornetro.x3.comm.protocol.defs.CDefAction)(wProt.findAction(global::java.lang.Integer.parseInt(wElems2))));
                addLine("old Def");
                if (lActionOldDef != null) {
                    displayActionNode(lActionOldDef);
                }
                addLine("new Def");
                if (lActionNewDef != null) {
                    displayActionNode(lActionNewDef);
                }
            } else {
                if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "node")) {
                    com.lornetro.x3.comm.protocol.defs.CDefNode lNodeOldDef;
                    // Base-16 parse without a prefix: "1F" looks up node 31, and "0x1F" throws.
                    lNodeOldDef = com.lornetro.x3.comm.protocol.defs.CDefsNodes.findNode(pTracer, global::java.lang.Integer.parseInt(wElems2, 16));
                    com.lornetro.x3.comm.protocol.defs.CDefNode lNodeNewDef;
                    lNodeNewDef = ((com.lornetro.x3.comm.protocol.defs.CDefNode)(wProt.findNode(global::java.lang.Integer.parseInt(wElems2, 16))));
                    addLine("old Def");
                    if (lNodeOldDef != null) {
                        displayNode(lNodeOldDef);
                    }
                    addLine("new Def");
                    if (lNodeNewDef != null) {
                        displayNode(lNodeNewDef);
                    }
                } else {
                    // Compared case-insensitively, so "unmarshfunc" from the list command works
                    // here too.
                    if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "UnMarshFunc")) {
                        com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc lUnMarshFuncOldDef;
                        // The name is passed unchanged to both lookups, so the old and new
                        // definitions are found under the same key.
                        lUnMarshFuncOldDef = com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc(pTracer, wElems2);
                        com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc lUnMarshFuncNewDef;
                        lUnMarshFuncNewDef = ((com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc)(wProt.findUnMarshFunc(((string)(wElems2)))));
                        addLine("old Def");
                        if (lUnMarshFuncOldDef != null) {
                            displayUnMarshFunc(lUnMarshFuncOldDef);
                        }
                        addLine("new Def");
                        if (lUnMarshFuncNewDef != null) {
                            displayUnMarshFunc(lUnMarshFuncNewDef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the same categories and id parsing as displayCompareNodeId, but prints only the
        /// built-in definition under the "old Def" header.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displayCompareOldNodeId(com.lornetro.x3.comm.protocol.defs2.CProtocolDef wProt, string wElems, string wElems2) {
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "action")) {
                com.lornetro.x3.comm.protocol.defs.CDefAction lActionOldDef;
                lActionOldDef = com.lornetro.x3.comm.protocol.defs.CDefsActions.findAction(pTracer, global::java.lang.Integer.parseInt(wElems2));
                addLine("old Def");
                displayActionNode(lActionOldDef);
            } else {
                if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "node")) {
                    com.lornetro.x3.comm.protocol.defs.CDefNode lNodeOldDef;
                    lNodeOldDef = com.lornetro.x3.comm.protocol.defs.CDefsNodes.findNode(pTracer, global::java.lang.Integer.parseInt(wElems2, 16));
                    addLine("old Def");
                    displayNode(lNodeOldDef);
                } else {
                    if (global::java.lang.String.instancehelper_equalsIgnoreCase(wElems, "UnMarshFunc")) {
                        com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc lUnMarshFuncOldDef;
                        lUnMarshFuncOldDef = com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc(pTracer, wElems2);
                        addLine("old Def");
                        displayUnMarshFunc(lUnMarshFuncOldDef);
                    }
                }
            }
        }

        /// <summary>
        /// Parses one protocol number and prints the input right-aligned in six columns, followed
        /// by the parsed value and its remote server number. For example, "12" prints as "[    12]
        /// =&gt; ...". A CCommException prints the input with the exception's localized message
        /// instead. Other exception types are not caught here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void testProtocolNum(string aProtocolNum) {
            try {
                com.lornetro.x3.comm.util.CCommProtocolNum lCommProtocolNumI;
                lCommProtocolNumI = com.lornetro.x3.comm.util.CCommProtocolNum.newFromProtocolNum(pTracer, aProtocolNum);
                addLineFormated("[%6s] => [%s] [%s]", new object[]{aProtocolNum, lCommProtocolNumI.toString(), lCommProtocolNumI.getRemoteProtocolNumSrv()});
            } catch (com.lornetro.x3.comm.util.CCommException lCommException) {
                addLineFormated("[%6s] => [%s] ", new object[]{aProtocolNum, global::java.lang.Throwable.instancehelper_getLocalizedMessage(lCommException)});
            }
        }

        /// <summary>
        /// Creates the one shared sadfsq pool. The optional token is appended to "DEFENTRIES_" to
        /// name the pool config read from FOLDER_CONF_FSQPOOL: no token gives DEFENTRIES_1, and "3"
        /// gives DEFENTRIES_3. The token is not checked to be numeric. Failures are only traced,
        /// and the START line is printed either way.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displaySadfsqPoolCreate(global::java.util.StringTokenizer aST) {
            addLine(1, "sadfsq poolcreate START");
            // Only one pool is kept; while one exists, this command does nothing more until
            // poolDestroy clears the field.
            if (pSadfsqPool != null) {
                addLine(1, "Sadfsq Pool already exists !");
                return ;
            }
            try {
                string lEntryShortName;
                lEntryShortName = "DEFENTRIES_";
                string lNbEntries;
                lNbEntries = "1";
                if (aST.hasMoreTokens()) {
                    lNbEntries = aST.nextToken();
                }
                lEntryShortName = (lEntryShortName) + (lNbEntries);
                addLine(1, (("PoolAddOneEntries=[") + (((string)(lEntryShortName))) + ("]")));
                string lConfigFileName;
                lConfigFileName = readConfig(FOLDER_CONF_FSQPOOL, lEntryShortName);
                com.lornetro.util.CFormatedLog lFormatedLog;
                // The pool log file goes in the user directory returned by
                // COsFacilities.getUserDirPath.
                lFormatedLog = new com.lornetro.util.CFormatedLog("sadfsqpoollogger_sdfsq.log", com.lornetro.util.COsFacilities.getUserDirPath());
                com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig lSadfsqConfig;
                lSadfsqConfig = new com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig(pTracer);
                lSadfsqConfig.setStandardTimeOuts();
                lSadfsqConfig.setUnSecureConnexion();
                lSadfsqConfig.setTraceOn(true);
                // The field is assigned only after the constructor returns, so if the constructor
                // throws, pSadfsqPool stays null and the command can be run again.
                pSadfsqPool = new com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPool(pTracer, lFormatedLog, "sdfsq", "FRA", lConfigFileName, lSadfsqConfig);
                addLine(1, (("SadfsqPoolCreate=[") + (((string)((pSadfsqPool.getNbEntries().ToString())))) + ("]")));
            } catch (global::System.Exception lException) {
                pTracer.trace(((object)(this)), ".displaySadfsqPoolCreate", ((global::System.Exception)(lException)));
            }
        }

        /// <summary>
        /// Disposes the shared pool. The result line is printed only when dispose() returns
        /// normally, and it then reads "true" because lReturnCode has been set to 1. An exception
        /// from dispose() is traced instead of printed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displaySadfsqPoolDestroy(global::java.util.StringTokenizer aST) {
            addLine(1, "sadfsq pooldestroy START");
            int lReturnCode;
            lReturnCode = 0;
            if (pSadfsqPool == null) {
                addLine(1, "Sadfsq Pool does'nt exist !");
            } else {
                try {
                    pSadfsqPool.dispose();
                    lReturnCode = 1;
                    addLine(1, (("SadfsqPoolDestroy=[") + (global::java.lang.Boolean.toString(lReturnCode != 0)) + ("]")));
                } catch (global::System.Exception lException) {
                    pTracer.trace(((object)(this)), ".displaySadfsqPoolDestroy", ((global::System.Exception)(lException)));
                }
                // Outside the try, so the field is cleared even when dispose() throws; a later
                // create then builds a new pool instead of refusing.
                pSadfsqPool = null;
            }
        }

        /// <summary>
        /// Asks the pool for a file size and prints the elapsed time, the reply and the parsed
        /// size. The first token is the process name: with no token, null is sent, and a token
        /// starting with '-' is replaced by "DEMOPROC". All remaining tokens are left to
        /// buildSadfsq, so the process name must come before the file arguments.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displaySadfsqPoolGetSize(global::java.util.StringTokenizer aST) {
            addLine("sadfsq poolgetsize START");
            if (pSadfsqPool == null) {
                addLine("Sadfsq Pool does'nt exist !");
                return ;
            }
            try {
                string lProcessName;
                lProcessName = null;
                if (aST.hasMoreTokens()) {
                    lProcessName = aST.nextToken();
                }
                // Length is tested before indexing so an empty string cannot throw; for example,
                // "-x" becomes DEMOPROC.
                if (lProcessName != null && ((string)(lProcessName)).Length > 0 && (((string)(lProcessName)))[0] == '-') {
                    lProcessName = "DEMOPROC";
                }
                com.lornetro.x3.comm.client.sadfsq.CSadFsqFile lFile;
                lFile = buildSadfsq(aST);
                com.lornetro.tracecli.CTraceTimer lTraceTimer;
                lTraceTimer = new com.lornetro.tracecli.CTraceTimer();
                // The timer covers only the askGetSize call, not building the file or printing the
                // reply.
                lTraceTimer.start();
                com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPoolReply lSadfsqReply;
                lSadfsqReply = ((com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPoolReply)(pSadfsqPool.askGetSize(lFile, lProcessName)));
                lTraceTimer.stop();
                addLine((("Duration:") + (((string)(lTraceTimer.getFormatedDuration())))));
                addLine(((string)(lSadfsqReply.toStringDescr(false))));
                // The size line appears only for an OK reply that carries a string value;
                // otherwise only the reply description is shown.
                if (lSadfsqReply.isOk() && lSadfsqReply.hasValueStr()) {
                    string lSize;
                    lSize = lSadfsqReply.getStrValue();
                    int lSizeInt;
                    // A non-numeric value or one outside int range throws here, and the catch
                    // below traces it.
                    lSizeInt = global::java.lang.Integer.parseInt(lSize);
                    addLine(com.lornetro.util.CStringFacilities.toStringDescr("size", lSizeInt));
                }
            } catch (global::System.Exception lException) {
                pTracer.trace(((object)(this)), ".displaySadfsqPoolGetFile", ((global::System.Exception)(lException)));
            }
        }

        /// <summary>
        /// Follows the same flow and token order as displaySadfsqPoolGetSize, but sends askGetStamp
        /// and prints the value as a formatted time instead of a size.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void displaySadfsqPoolGetStamp(global::java.util.StringTokenizer aST) {
            addLine("sadfsq poolgetstamp START");
            if (pSadfsqPool == null) {
                addLine("Sadfsq Pool does'nt exist !");
                return ;
            }
            try {
                string lProcessName;
                lProcessName = null;
                if (aST.hasMoreTokens()) {
                    lProcessName = aST.nextToken();
                }
                if (lProcessName != null && ((string)(lProcessName)).Length > 0 && (((string)(lProcessName)))[0] == '-') {
                    lProcessName = "DEMOPROC";
                }
                com.lornetro.x3.comm.client.sadfsq.CSadFsqFile lFile;
                lFile = buildSadfsq(aST);
                com.lornetro.tracecli.CTraceTimer lTraceTimer;
                lTraceTimer = new com.lornetro.tracecli.CTraceTimer();
                lTraceTimer.start();
                com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPoolReply lSadfsqReply;
                lSadfsqReply = ((com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPoolReply)(pSadfsqPool.askGetStamp(lFile, lProcessName)));
                lTraceTimer.stop();
                addLine((("Duration:") + (((string)(lTraceTimer.getFormatedDuration())))));
                addLine(((string)(lSadfsqReply.toStringDescr(false))));
                if (lSadfsqReply.isOk() && lSadfsqReply.hasValueStr()) {
                    string lStamp;
                    lStamp = lSadfsqReply.getStrValue();
                    long lStampInt;
                    // Parsed as a long; a value that is not a number throws, and the catch below
                    // traces it.
                    lStampInt = global::java.lang.Long.parseLong(lStamp);
                    long lStampMilliSecond;
                    // The reply value is multiplied by 1000 before formatting: a reply of "5" is
                    // formatted from 5000.
                    lStampMilliSecond = lStampInt * 1000;
                    addLine(com.lornetro.util.CStringFacilities.toStringDescr("Stamp", ((string)(com.lornetro.util.CStringFacilities.time2StringJJJHHMMSSmmm(lStampMilliSecond)))));
                }
            } catch (global::System.Exception lException) {
                pTracer.trace(((object)(this)), ".displaySadfsqPoolGetFile", ((global::System.Exception)(lException)));
            }
        }

        /// <summary>
        /// Lists every XML file that getXmlFilesInConfigFolder finds in FOLDER_CONF_ADO, numbering
        /// them from zero, for example "Conf 0 : name.xml". If the folder has no such file, only
        /// the START line is printed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void displaySadFsqConfigs(global::java.util.StringTokenizer aST) {
            addLine(1, "sadfsq confs START");
            global::java.util.ArrayList lListConfigs;
            lListConfigs = getXmlFilesInConfigFolder(FOLDER_CONF_ADO);
            int lNbConfigs;
            lNbConfigs = lListConfigs.size();
            {
                int i = 0;
                for (; i < lNbConfigs; i++) {
                    global::java.io.File lConfig;
                    lConfig = ((global::java.io.File)(lListConfigs.get(i)));
                    addLine((("Conf ") + (((int)(i))) + (" : ") + (((string)(lConfig.getName())))));
                }
            }
        }

        /// <summary>
        /// Builds and returns a new sadfsq client without storing it, so the caller must end it. A
        /// config id token makes the method drop the cached document and reload it. With no token,
        /// the loaded document is reused, or the default file is loaded if none is loaded yet.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private com.lornetro.x3.comm.client.sadfsq.CSadfsqClient displaySadFsqCreate(global::java.util.StringTokenizer aST) {
            string lLornetroConfigFile;
            lLornetroConfigFile = DEFAULT_LORNETRO_CONFIG_FILENAME;
            if (aST.hasMoreTokens()) {
                lLornetroConfigFile = buildLornetroConfXmlId(((string)(aST.nextToken())));
                // Clearing the field forces the load branch below to run, so the selected file
                // replaces any document loaded earlier.
                pLornetroConfigDocument = null;
            }
            if (pLornetroConfigDocument == null) {
                addLine((("- Load config [") + (((string)(lLornetroConfigFile))) + ("]")));
                // The loaded document is kept in the field, so later calls without a token reuse
                // it instead of reloading.
                pLornetroConfigDocument = loadConfigLornetro(lLornetroConfigFile);
            }
            com.lornetro.testers.x3.clients.CTesterConfigLornetroClient lConfigLornetroClient;
            lConfigLornetroClient = new com.lornetro.testers.x3.clients.CTesterConfigLornetroClient(pTracer, pLornetroConfigDocument);
            com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig lConfig;
            lConfig = lConfigLornetroClient.getSadfsqConfig();
            // Tracing is forced on in the config returned by getSadfsqConfig before the client is
            // built.
            lConfig.setTraceOn(true);
            // The activity listener is constructed with this tester passed as both of its
            // arguments.
            return new com.lornetro.x3.comm.client.sadfsq.CSadfsqClient(pTracer, lConfig, ((com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner)(new com.lornetro.testers.x3.clients.CTesterX3Clients.CActivityistner(this, this))))
            ;
        }
    }
}
