/*
 * Console command handlers for a tester. Each handler reads a subcommand and its optional
 * arguments from a StringTokenizer, calls a sadfsq client, an X3 imp helper, the protocol
 * definitions or a struct class, and writes the results with addLine. The sadfsq handler keeps one
 * client in pSadfsqClient: "create" sets it, "destroy" clears it, and most other subcommands use
 * it. Tokens are read strictly in order, so argument position matters. Every handler except
 * displayProtocolDef catches any exception, prints NOTOK with the exception text, and then
 * prompts.
 */
using System;
using com.lornetro.testers.x3.clients;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;
using ikvm.@internal;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.testers.x3.clients
{
public partial class CTesterX3Clients : com.lornetro.util.tester.CConsoleTester, com.lornetro.x3.comm.protocol.ISegmentListner, com.lornetro.x3.comm.protocol.IListner
{
    /// <summary>
    /// Dispatches one "sadfsq" subcommand. The first token selects the branch and the remaining
    /// tokens are its arguments. With no token the command stays "???" and reaches the
    /// unknown-command line. The whole run is timed, but the duration and "SadFsq OK" are printed
    /// only when no exception escapes. If a branch uses pSadfsqClient while it is null, the call
    /// throws and the catch prints NOTOK instead.
    /// </summary>
    [LineNumberTable(new byte[] { 156, 208, 98, 103, 105, 200, 103, 199, 110, 109, 109, 109, 109, 109, 109, 109, 141, 110, 109, 110, 109, 110, 109, 110, 205, 110, 109, 177, 105, 145, 118, 141, 116, 141, 142, 127, 18, 174, 105, 145, 108, 136, 114, 110, 127, 2, 110, 104, 104, 116, 127, 19, 115, 105, 127, 21, 118, 104, 105, 184, 117, 115, 148, 111, 115, 104, 105, 142, 121, 243, 69, 115, 113, 141, 124, 142, 124, 127, 2, 107, 132, 138, 117, 142, 110, 117, 174, 122, 48, 138, 110, 104, 105, 169, 242, 69, 127, 7, 108, 110, 108, 191, 39, 115, 180, 118, 100, 105, 137, 100, 105, 137, 100, 105, 137, 100, 105, 169, 115, 104, 104, 104, 136, 118, 38, 134, 118, 100, 105, 137, 100, 105, 137, 100, 105, 137, 100, 105, 169, 115, 104, 104, 104, 136, 150, 111, 106, 110, 101, 106, 115, 108, 115, 105, 38, 198, 118, 100, 105, 137, 100, 105, 137, 100, 105, 137, 100, 105, 169, 115, 104, 104, 104, 136, 118, 38, 134, 115, 104, 105, 169, 138, 111, 99, 191, 13, 135, 127, 1, 252, 70, 72, 231, 60, 99, 191, 14, 68, 131 })]
    private void displaySadFsq(java.util.StringTokenizer aST)
    {
        string command = "???";
        if (aST.hasMoreTokens())
            command = aST.nextToken();
        try
        {
            // Started before dispatch and stopped after it, so the printed duration covers the
            // whole round trip to the server for the chosen subcommand.
            CTraceTimer timer = new CTraceTimer();
            timer.start();
            // "auto" is matched case-sensitively and runs a fixed script through execLine. The
            // script begins with create, so it needs pSadfsqClient to be null at the start, and it
            // ends with destroy, which leaves the field null again.
            if (java.lang.String.instancehelper_equals(command, (object)"auto"))
            {
                this.execLine("sadfsq create testhost_15150_SUPERV.xml");
                this.execLine("sadfsq getfile SUPERV tmp - ogat");
                this.execLine("sadfsq getpath SUPERV tmp - ogat");
                this.execLine("sadfsq getfile path /produits/v150/SOLSUP150/dossiers/SUPERV/tmp/.ogat");
                this.execLine("sadfsq getpath path /produits/v150/SOLSUP150/dossiers/SUPERV/tmp/.ogat");
                this.execLine("sadfsq getfile SUPERV tmp BICPT tra");
                this.execLine("sadfsq getfile SUPERV tmp bid cmi");
                this.execLine("sadfsq destroy");
            }
            // The pool subcommands are matched case-sensitively with equals. From "confs" on, the
            // matching ignores case.
            if (java.lang.String.instancehelper_equals(command, (object)"poolcreate"))
            {
                this.displaySadfsqPoolCreate(aST);
            }
            else if (java.lang.String.instancehelper_equals(command, (object)"pooldestroy"))
            {
                this.displaySadfsqPoolDestroy(aST);
            }
            else if (java.lang.String.instancehelper_equals(command, (object)"poolgetsize"))
            {
                this.displaySadfsqPoolGetSize(aST);
            }
            else if (java.lang.String.instancehelper_equals(command, (object)"poolgetstamp"))
            {
                this.displaySadfsqPoolGetStamp(aST);
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase("confs", command))
            {
                this.displaySadFsqConfigs(aST);
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "create"))
            {
                // At most one client is held at a time. A second create fails here until destroy
                // has cleared the field.
                if (this.pSadfsqClient != null)
                    throw new java.lang.Exception("SadfsqClient already exists.");
                // When a connected lornetro client already exists, the sadfsq client comes from a
                // new file manager on that connection, so the remaining tokens are not read.
                // Otherwise displaySadFsqCreate builds the client from those tokens.
                if (this.pLornetroClient != null && this.pLornetroClient.isServerConnected())
                {
                    this.addLine(1, "get a new sadfsq client form existing lornetro clent.");
                    this.pSadfsqClient = this.pLornetroClient.getNewLornetroFileManager(new CTesterX3Clients.CActivityistner(this, this)).getSadfsqClient();
                }
                else
                    this.pSadfsqClient = this.displaySadFsqCreate(aST);
                this.addLine(1, new StringBuilder().append("start OK ").append(this.pSadfsqClient.toStringDescr()).toString());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "destroy"))
            {
                if (this.pSadfsqClient == null)
                    throw new java.lang.Exception("no SadfsqClient exists.");
                // end() is called before the field is cleared, so the client is shut down before
                // create is allowed to build a new one.
                this.pSadfsqClient.end();
                this.pSadfsqClient = null;
                this.addLine(1, "end OK");
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "config"))
            {
                this.addLine(this.pSadfsqClient.getSadfsqConfig().toStringDescrFull("\n"));
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "set"))
            {
                // Both tokens are required. A missing token makes nextToken throw
                // NoSuchElementException, and the catch reports NOTOK. The value printed
                // afterwards is read back from the config rather than echoed from the input.
                string propertyName = aST.nextToken();
                string propertyValue = aST.nextToken();
                this.pSadfsqClient.getSadfsqConfig().setProperty(propertyName, propertyValue);
                this.addLineDescr(new StringBuilder().append("set ").append(propertyName).toString(), this.pSadfsqClient.getSadfsqConfig().getProperty(propertyName));
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "get"))
            {
                string propertyName = aST.nextToken();
                this.addLineDescr(new StringBuilder().append("get ").append(propertyName).toString(), this.pSadfsqClient.getSadfsqConfig().getProperty(propertyName));
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "run"))
            {
                // Joins every remaining token with a trailing space. For example, "run ls -l"
                // sends "ls -l " to askForkProcess.
                StringBuilder stringBuilder = new StringBuilder();
                while (aST.hasMoreTokens())
                {
                    stringBuilder.append(aST.nextToken()).append(' ');
                }
                CCommReply ccommReply = this.pSadfsqClient.askForkProcess(stringBuilder.toString());
                // The binary output is decoded as UTF-8 only when the reply is OK and carries a
                // binary value. The reply description is printed in every case.
                if (ccommReply.isOk() && ccommReply.hasValueBin())
                    this.addLine(1, ccommReply.getBinValueInStr("UTF-8"));
                this.addLine(1, ccommReply.toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "kill"))
            {
                int process = 888;
                // An optional process number is read here. A non-numeric token throws
                // NumberFormatException, which is reported as NOTOK.
                if (aST.hasMoreTokens())
                    process = java.lang.Integer.parseInt(aST.nextToken());
                this.addLine(this.pSadfsqClient.askKillProcess(process).toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "connect"))
            {
                // The unsecure connection setting is applied to the config before connect() is
                // called, and only when the config reports an unsecure OS user.
                if (this.pSadfsqClient.getSadfsqConfig().isUnsecureOsUser())
                {
                    this.pSadfsqClient.getSadfsqConfig().setUnSecureConnexion();
                    this.addLineDescr("UnSecureConnexion", true);
                }
                this.addLine(this.pSadfsqClient.connect().toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "deconnect"))
            {
                this.addLine(this.pSadfsqClient.deconnect().toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "delfile") || java.lang.String.instancehelper_equalsIgnoreCase(command, "getfile") || java.lang.String.instancehelper_equalsIgnoreCase(command, "putfile"))
            {
                CCommReply reply = null;
                // buildSadfsq reads the remaining tokens to describe the remote file. The
                // description is both traced at level 1 and printed before the request is sent.
                CSadFsqFile file = this.buildSadfsq(aST);
                this.pTracer.trace(this, 1, file.toStringDescr());
                this.addLine(file.toStringDescr());
                if (java.lang.String.instancehelper_equalsIgnoreCase(command, "delfile"))
                {
                    reply = this.pSadfsqClient.askDelFile(file);
                }
                else
                {
                    // The local target is a fixed directory followed by the value of
                    // getFileNameExt() for the requested file.
                    if (java.lang.String.instancehelper_equalsIgnoreCase(command, "getfile"))
                        reply = this.pSadfsqClient.askGetFile(file, new StringBuilder().append("C:\\TEMP\\DATA\\").append(file.getFileNameExt()).toString());
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "putfile"))
                    {
                        string localPath = "/tmp/fichier.txt";
                        // For a StringTokenizer, hasMoreElements returns the same result as
                        // hasMoreTokens. An optional token overrides the default local source
                        // path.
                        if (aST.hasMoreElements())
                            localPath = aST.nextToken();
                        reply = this.pSadfsqClient.askPutFile(file, localPath);
                    }
                }
                // Three branches set reply: delfile, getfile and putfile. All three share this
                // status, message and reply dump.
                this.addLine(java.lang.String.format("*** Status:[%b]", new object[1]
                {
          (object) java.lang.Boolean.valueOf(reply.isOk())
                }));
                this.addLine("*** Message:");
                this.addLine(reply.getMessage());
                this.addLine("*** Reply:");
                // Each "Idx=" entry in the reply description starts on its own line, which makes
                // indexed entries easier to read.
                this.addLine(reply.toStringDescr(false).Replace("Idx=", "\nIdx="));
                if (reply.isOk() && reply.hasValueBin())
                    this.addLine(1, reply.getBinValueInStr("Unicode"));
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "getsize"))
            {
                // Up to four optional identifier tokens are read. Any that are missing stay null
                // and are passed to askGetSize as null.
                string doid1 = null;
                if (aST.hasMoreTokens())
                    doid1 = aST.nextToken();
                string doid2 = null;
                if (aST.hasMoreTokens())
                    doid2 = aST.nextToken();
                string doid3 = null;
                if (aST.hasMoreTokens())
                    doid3 = aST.nextToken();
                string doid4 = null;
                if (aST.hasMoreTokens())
                    doid4 = aST.nextToken();
                // A first token of "test" (any case) replaces all four identifiers with a fixed
                // set and ignores any tokens given after it.
                if (doid1 != null && java.lang.String.instancehelper_equalsIgnoreCase(doid1, "test"))
                {
                    doid1 = "X3_PUB";
                    doid2 = "SUPERV/GEN/ALL/STY";
                    doid3 = "STX_DEFAULT";
                    doid4 = "xml";
                }
                this.addLine(1, this.pSadfsqClient.askGetSize(doid1, doid2, doid3, doid4).toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "getstamp"))
            {
                // Reads its identifiers and handles "test" the same way as getsize, but sends them
                // to askGetStamp.
                string doid1 = null;
                if (aST.hasMoreTokens())
                    doid1 = aST.nextToken();
                string doid2 = null;
                if (aST.hasMoreTokens())
                    doid2 = aST.nextToken();
                string doid3 = null;
                if (aST.hasMoreTokens())
                    doid3 = aST.nextToken();
                string doid4 = null;
                if (aST.hasMoreTokens())
                    doid4 = aST.nextToken();
                if (doid1 != null && java.lang.String.instancehelper_equalsIgnoreCase(doid1, "test"))
                {
                    doid1 = "X3_PUB";
                    doid2 = "SUPERV/GEN/ALL/STY";
                    doid3 = "STX_DEFAULT";
                    doid4 = "xml";
                }
                CCommReply stampReply = this.pSadfsqClient.askGetStamp(doid1, doid2, doid3, doid4);
                this.addLine(1, stampReply.toStringDescr());
                // The string value is treated as a count of seconds. A null value skips the
                // conversion, and a non-numeric value makes parseLong throw, which ends in NOTOK.
                string stampValue = stampReply.getStrValue();
                this.addLineDescr("wValue", stampValue);
                if (stampValue != null)
                {
                    long seconds = java.lang.Long.parseLong(stampValue);
                    this.addLineDescr("wValueL", java.lang.String.valueOf(seconds));
                    // Converts seconds to milliseconds for the date formatter. For example, "1700"
                    // becomes 1700000. The raw milliseconds and the formatted time are printed
                    // under the same "Stamp" label.
                    long millis = seconds * 1000L;
                    this.addLineDescr("Stamp", java.lang.String.valueOf(millis));
                    this.addLineDescr("Stamp", CStringFacilities.timeToStringAAAAMMJJHHMMSS(millis));
                }
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "getpath"))
            {
                // Identical argument handling to getsize and getstamp, sent to askGetPath.
                string doid1 = null;
                if (aST.hasMoreTokens())
                    doid1 = aST.nextToken();
                string doid2 = null;
                if (aST.hasMoreTokens())
                    doid2 = aST.nextToken();
                string doid3 = null;
                if (aST.hasMoreTokens())
                    doid3 = aST.nextToken();
                string doid4 = null;
                if (aST.hasMoreTokens())
                    doid4 = aST.nextToken();
                if (doid1 != null && java.lang.String.instancehelper_equalsIgnoreCase(doid1, "test"))
                {
                    doid1 = "X3_PUB";
                    doid2 = "SUPERV/GEN/ALL/STY";
                    doid3 = "STX_DEFAULT";
                    doid4 = "xml";
                }
                this.addLine(1, this.pSadfsqClient.askGetPath(doid1, doid2, doid3, doid4).toStringDescr());
            }
            else if (java.lang.String.instancehelper_equalsIgnoreCase(command, "canonical"))
            {
                // Parses a single comma-separated full name into a CSadFsqFile and prints how it
                // was split. No client is needed. When no token is given, a built-in default name
                // is used.
                string fullName = "temp,test,txt,SUPERV";
                if (aST.hasMoreTokens())
                    fullName = aST.nextToken();
                CSadFsqFile csadFsqFile = new CSadFsqFile(fullName);
                this.addLine(1, csadFsqFile.toStringDescr());
            }
            else
                this.addLine(1, new StringBuilder().append("unknwon command[").append(command).append("]").toString());
            timer.stop();
            this.addLine(java.lang.String.format("*** Duration:[%s]", new object[1]
            {
          (object) timer.getFormatedDuration()
            }));
            this.addLineAndPrompt(1, "SadFsq OK");
        }
        catch (System.Exception ex)
        {
            this.addLineAndPrompt(1, new StringBuilder().append("SadFsq NOTOK\n").append(CException.eInString(ex)).toString());
        }
    }

    /// <summary>
    /// Dispatches one "imp" subcommand. Every match is case-sensitive. The five CMDE_X3IMP_*
    /// constants all go to displayX3ImpGetUi, which receives the matched constant as its first
    /// argument.
    /// </summary>
    [LineNumberTable(new byte[] { 156, 48, 98, 135, 105, 200, 110, 109, 110, 109, 110, 109, 110, 109, 110, 114, 110, 114, 110, 114, 110, 114, 110, 114, 110, 106, 110, 106, 110, 202, 191, 13, 105, 223, 0, 3, 98, 159, 8 })]
    private void displayX3Imp(java.util.StringTokenizer aST)
    {
        string command = "???";
        if (aST.hasMoreTokens())
            command = aST.nextToken();
        try
        {
            if (java.lang.String.instancehelper_equals(command, (object)"conf"))
                this.displayX3ImpConfig(aST);
            else if (java.lang.String.instancehelper_equals(command, (object)"create"))
                this.displayX3ImpCreate(aST);
            else if (java.lang.String.instancehelper_equals(command, (object)"destroy"))
                this.displayX3ImpDestroy(aST);
            else if (java.lang.String.instancehelper_equals(command, (object)CMDE_X3IMP_PING))
                this.displayX3ImpGetUi(CMDE_X3IMP_PING, aST);
            else if (java.lang.String.instancehelper_equals(command, (object)CMDE_X3IMP_VERIF))
                this.displayX3ImpGetUi(CMDE_X3IMP_VERIF, aST);
            else if (java.lang.String.instancehelper_equals(command, (object)CMDE_X3IMP_COMP))
                this.displayX3ImpGetUi(CMDE_X3IMP_COMP, aST);
            else if (java.lang.String.instancehelper_equals(command, (object)CMDE_X3IMP_VERS))
                this.displayX3ImpGetUi(CMDE_X3IMP_VERS, aST);
            else if (java.lang.String.instancehelper_equals(command, (object)CMDE_X3IMP_FILEVERS))
                this.displayX3ImpGetUi(CMDE_X3IMP_FILEVERS, aST);
            else if (java.lang.String.instancehelper_equals("launch", (object)command))
                this.displayX3ImpLaunchReport(aST);
            else if (java.lang.String.instancehelper_equals(command, (object)"state"))
                this.displayX3ImpGetReportState(aST);
            else if (java.lang.String.instancehelper_equals(command, (object)"result"))
                this.displayX3ImpGetReportResult(aST);
            else
                this.addLine(1, new StringBuilder().append("unknwon command[").append(command).append("]").toString());
            // In automatic execution mode the success prompt is skipped. A failure still prints
            // "imp NOTOK" with its prompt through the catch.
            if (this.pExecAuto)
                return;
            this.addLineAndPrompt(1, "imp OK");
        }
        catch (System.Exception ex)
        {
            this.addLineAndPrompt(1, new StringBuilder().append("imp NOTOK\n").append(CException.eInString(ex)).toString());
        }
    }

    /// <summary>
    /// Reads every token into a list. The first token is parsed as a protocol definition number,
    /// the second selects list, compare or old, and the rest are node ids. There is no catch, so a
    /// non-numeric first token throws NumberFormatException out to the caller.
    /// </summary>
    [LineNumberTable(new byte[] { 156, 228, 66, 103, 105, 144, 99, 115, 104, 182, 179, 127, 3, 121, 127, 3, 127, 3, 127, 3, 255, 3, 69 })]
    internal virtual void displayProtocolDef(java.util.StringTokenizer aST)
    {
        java.util.ArrayList tokens = new java.util.ArrayList();
        while (aST.hasMoreTokens())
            tokens.add(aST.nextToken());
        CProtocolDef protocolDef = null;
        // Only the first token is needed for the lookup. If it is not numeric, parseInt throws
        // before any definition is fetched.
        if (tokens.size() > 0 && tokens.get(0) != null)
            protocolDef = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(java.lang.Integer.parseInt((string)tokens.get(0)));
        // Returns silently, with no message or prompt, when the number does not resolve to a
        // definition or when no subcommand follows it.
        if (protocolDef == null || tokens.size() <= 1)
            return;
        // "list" needs one node id, so at least three tokens. For example, "5 list a" calls
        // displayListNodeId(def, "a").
        if (tokens.size() > 2 && java.lang.String.instancehelper_equalsIgnoreCase((string)tokens.get(1), "list"))
        {
            this.displayListNodeId(protocolDef, (string)tokens.get(2));
        }
        else
        {
            // "compare" and "old" each need two node ids, so at least four tokens. For example, "5
            // compare a b" calls displayCompareNodeId(def, "a", "b"). An unknown subcommand or too
            // few tokens falls through with no output.
            if (tokens.size() > 3 && java.lang.String.instancehelper_equalsIgnoreCase((string)tokens.get(1), "compare"))
            {
                this.displayCompareNodeId(protocolDef, (string)tokens.get(2), (string)tokens.get(3));
                return;
            }
            if (tokens.size() <= 3 || !java.lang.String.instancehelper_equalsIgnoreCase((string)tokens.get(1), "old"))
                return;
            this.displayCompareOldNodeId(protocolDef, (string)tokens.get(2), (string)tokens.get(3));
        }
    }

    /// <summary>
    /// Builds a CStructIst from one descriptor token, or from the default descriptor when no token
    /// is given, and prints its description. A parse failure in the constructor is reported as
    /// "newist NOTOK".
    /// </summary>
    [LineNumberTable(new byte[] { 156, 254, 162, 141, 180, 103, 105, 168, 143, 142, 251, 69, 71, 229, 60, 99, 191, 14, 68, 99 })]
    internal virtual void displayNewIst(java.util.StringTokenizer aST)
    {
        try
        {
            this.addLine(1, "newist START");
            this.pTracer.trace(this, 9, ".displayNewIst\t");
            string istDescr = "B,A,A1,0";
            if (aST.hasMoreTokens())
                istDescr = aST.nextToken();
            CStructIst cstructIst = new CStructIst(this.pTracer, true, istDescr);
            this.addLine(1, cstructIst.toStringDescr());
            this.addLineAndPrompt(1, "newist OK");
        }
        catch (System.Exception ex)
        {
            this.addLineAndPrompt(1, new StringBuilder().append("newist NOTOK\n").append(CException.eInString(ex)).toString());
        }
    }

    [LineNumberTable(new byte[] { 156, 245, 98, 103, 105, 136, 103, 105, 168, 191, 16, 142, 136, 137, 139, 143, 148, 142, 252, 69, 72, 231, 60, 99, 191, 14, 68, 99 })]
    private void displayNewResu(java.util.StringTokenizer aST)
    {
        // Both tokens are optional and are read before the try block. They are joined as
        // type^value, so the defaults give "5^3.1415169236".
        string resuType = "5";
        if (aST.hasMoreTokens())
            resuType = aST.nextToken();
        string resuValue = "3.1415169236";
        if (aST.hasMoreTokens())
            resuValue = aST.nextToken();
        try
        {
            CStructResu.jx();
            CStructResu cstructResu1 = new CStructResu(this.pTracer, new StringBuilder().append(resuType).append('^').append(resuValue).toString());
            this.addLine(1, cstructResu1.toStringDescr());
            // The buffer is sized exactly to getSerializedLength(), and serialize writes into it
            // starting at offset 0.
            int length = cstructResu1.getSerializedLength();
            byte[] buffer = new byte[length];
            cstructResu1.serialize(buffer, 0);
            // The hex dump shows the serialized bytes. A second struct is then built from the same
            // buffer, so printing both descriptions lets the serialized round trip be compared by
            // eye.
            this.addLine(1, com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(buffer));
            CStructResu.jx();
            CStructResu cstructResu2 = new CStructResu(this.pTracer, (object)buffer);
            this.addLine(1, cstructResu2.toStringDescr());
            this.addLineAndPrompt(1, "OK");
        }
        catch (System.Exception ex)
        {
            this.addLineAndPrompt(1, new StringBuilder().append("newresu NOTOK\n").append(CException.eInString(ex)).toString());
        }
    }

    /// <summary>
    /// For each size index from 0 to 15, gets the length from resuSizeToLength, subtracts a fixed
    /// 458, and maps the result back with lengthToResuSize. Each line prints the index, the length,
    /// the reduced length and the mapped size. The starting values of resuSize and lengthMinus are
    /// overwritten on every pass.
    /// </summary>
    [LineNumberTable(new byte[] { 157, 61, 162, 141, 99, 99, 99, 100, 100, 104, 102, 105, 105, 104, 127, 21, 172, 252, 69, 72, 231, 60, 99, 191, 14, 68, 99 })]
    private void displayLenOfResus(java.util.StringTokenizer aST)
    {
        try
        {
            this.addLine(1, "lenresu START");
            int resuSize = 0;
            int lengthMinus = 0;
            int count = 16;
            int i = 0;
            string format = "i=%d \t Len=%d \t Lmoins=%d \t wN=%d";
            while (i < count)
            {
                int length = CStructResu.resuSizeToLength(i);
                lengthMinus = length - 458;
                resuSize = CStructResu.lengthToResuSize(lengthMinus);
                // The argument order matches the format's four %d slots: the index, the computed
                // length, the reduced length and the mapped size.
                this.addLineFormated(format, new object[4]
                {
          (object) java.lang.Integer.valueOf(i),
          (object) java.lang.Integer.valueOf(length),
          (object) java.lang.Integer.valueOf(lengthMinus),
          (object) java.lang.Integer.valueOf(resuSize)
                });
                ++i;
            }
            // Printed only after all 16 rows. An exception from either conversion stops the loop
            // and is reported as "lenresu NOTOK".
            this.addLineAndPrompt(1, "lenresu OK");
        }
        catch (System.Exception ex)
        {
            this.addLineAndPrompt(1, new StringBuilder().append("lenresu NOTOK\n").append(CException.eInString(ex)).toString());
        }
    }
}
}
