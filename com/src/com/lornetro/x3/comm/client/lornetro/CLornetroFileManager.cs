/*
 * Moves files between local temporary paths and a remote server through CSadfsqClient connections,
 * in both directions. The constructor builds a default client from CLornetroConfig and stores it
 * in a map keyed by "host:port". getFile and putFile parse the remote describer into a
 * CSadFsqFile; if it names a server, they fetch or lazily create the matching client from that
 * map, and otherwise they use the default. Each transfer connects, sends the request, turns any
 * failed reply into a CException with a message from CLornetroResources, and disconnects in a
 * finally block. At trace level 9 the paths and every reply step are logged.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.lornetro
{
    using global::com.lornetro.tracecli;
    using global::com.lornetro.util;
    using global::com.lornetro.x3.comm.client.sadfsq;
    using global::com.lornetro.x3.comm.util;
    using global::IKVM.Attributes;
    using global::java.io;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Also acts as its own describer for error messages and trace output, and that description is
    /// delegated to the default client.
    /// </summary>
    [Implements(new string[] {
            "com.lornetro.util.IDescriber", 
            "com.lornetro.tracecli.ITraceDescriber"})]
    public class CLornetroFileManager : global::java.lang.Object, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber
    {
        
        private const bool MUST_EXIST = true;

        // Method names written into trace buffers so that get and put steps can be told apart in
        // the trace.
        internal const string LIB_METHOD_GETFILE = "getFile";
        
        internal const string LIB_METHOD_PUTFILE = "putFile";
        
        // Source of the localized error texts used when building every CException thrown here.
        private global::com.lornetro.x3.comm.client.lornetro.CLornetroResources pLornetroResources;
        
        // Clients keyed by "host:port", holding the default client plus any created on demand for
        // other servers named in describers.
        [Signature("Ljava/util/Map<Ljava/lang/String;Lcom/lornetro/x3/comm/client/sadfsq/CSadfsqClient;>;")]
        private global::java.util.Map pSadfsqClientMap;

        private global::com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner pActivityListener;
        
        // Configuration kept after construction so that clients created later in
        // getSadFsqClientFromMap get the same OS user.
        private global::com.lornetro.x3.comm.client.lornetro.CLornetroConfig pConfigMapSadfsq;
        
        private global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient pSadfsqClient;
        
        private global::com.lornetro.tracecli.ITracer pTracer;
        
        // Default folder given to remote files whose describer carries none; only getFile applies
        // it.
        private string pAdxFolder;
        
        // Returns the default client built in the constructor, not one created later for another
        // server.
        [LineNumberTable(358)]
        public virtual global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient getSadfsqClient() => pSadfsqClient;
        
        // Builds the default client config from CLornetroConfig: host and port, standard timeouts,
        // an unsecure connection, the configured OS user and an empty OS password. The client is
        // then registered in the map under its "host:port" key, so a describer naming that same
        // server reuses it instead of creating a second one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 113, 162, 105, 104, 136, 146, 109, 
                141, 199, 199, 109, 167, 205, 149, 108, 
                104, 105, 111})]
        internal CLornetroFileManager(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.client.lornetro.CLornetroResources aLornetroResources, global::com.lornetro.x3.comm.client.lornetro.CLornetroConfig aLornetroConfig, global::com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner aActivityListner) : 
                base()
        {
            this.pTracer = aTracer;
            this.pLornetroResources = aLornetroResources;
            global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig.ft();
            global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig config = new global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig(this.pTracer);
            config.setHost(aLornetroConfig.getAdxServerAppliHostname());
            config.setPort(aLornetroConfig.getAdxServerAppliPort());
            config.setStandardTimeOuts();
            config.setUnSecureConnexion();
            config.setOsUser(aLornetroConfig.getAdxServerOsUser());
            config.setEmptyOsPass();
            this.pAdxFolder = aLornetroConfig.getAdxFolder();
            this.pSadfsqClient = new global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient(this.pTracer, config, aActivityListner);
            this.pSadfsqClientMap = new global::java.util.HashMap();
            this.pConfigMapSadfsq = aLornetroConfig;
            this.pActivityListener = aActivityListner;
            this.addSadfsqClientToMap(this.pSadfsqClient);
        }
        
        // Makes a unique-ish temp file name from the temp directory, a date string, a time string,
        // "_", the name, "." and the extension. For example, name "report" and extension "txt"
        // under a temp dir without a trailing separator give "<temp><sep><date><time>_report.txt".
        // The last-character check assumes getTempPath returns a non-empty string, because
        // charAt(-1) would throw on an empty one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 126, 130, 137, 109, 150, 141, 109, 
                109, 106, 105, 106, 105})]
        public static string buildTempFilePath(string aFileName, string aFileExt)
        {
            global::java.lang.StringBuilder msgb = new global::java.lang.StringBuilder(64);
            msgb.append(global::com.lornetro.util.COsFacilities.getTempPath());
            // Adds a separator only when the temp path lacks one, so "/tmp" and "/tmp/" both lead
            // to a single separator.
            if (msgb.charAt(msgb.length() - 1) != global::java.io.File.separatorChar)
            {
                msgb.append(global::java.io.File.separatorChar);
            }
            msgb.append(global::com.lornetro.util.CStringFacilities.getValueTimeStringAAAAMMJJ());
            msgb.append(global::com.lornetro.util.CStringFacilities.getValueTimeStringHHMMSSmmm());
            msgb.append('_');
            msgb.append(aFileName);
            msgb.append('.');
            msgb.append(aFileExt);
            return msgb.toString();
        }
        
        // Registers a client under "host:port" taken from its own config. For example, host "srv1"
        // and port 1801 give the key "srv1:1801". A second client with the same key replaces the
        // first in the map.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 103, 66, 109, 109, 127, 20})]
        public virtual void addSadfsqClientToMap(global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient aClient)
        {
            string host = aClient.getSadfsqConfig().getHost();
            int port = aClient.getSadfsqConfig().getPort();
            pSadfsqClientMap.put((object)new global::java.lang.StringBuilder().append(host).append(":").append(port).toString(), (object)aClient);
        }
        
        // Downloads a remote file to a local path and returns the absolute path used. A null temp
        // path is replaced by a generated one built from the remote file name and extension. The
        // local file does not have to exist beforehand.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 76, 130, 238, 69, 137, 173, 132, 
                201, 105, 147, 149, 131, 195, 164, 104, 
                108, 139, 200, 136, 105, 141, 137, 168, 
                138, 105, 141, 137, 104, 176, 242, 72, 
                132, 136, 105, 141, 232, 57, 132, 136, 
                105, 237, 51, 136, 131, 201, 132, 136, 
                105, 141})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        public virtual string getFile(string aRemoteFileDescriber, string aTempFilePath)
        {
            global::com.lornetro.x3.comm.client.sadfsq.CSadFsqFile fileRem = remoteDescriberToSadFsqFile(aRemoteFileDescriber, "AskGetFile");
            // A describer without its own folder falls back to the folder from the configuration.
            if (!fileRem.hasAdxFolder())
            {
                fileRem.setAdxFolder(this.pAdxFolder);
            }
            if (aTempFilePath == null)
            {
                aTempFilePath = buildTempFilePath(fileRem);
            }
            if (isTraceDebugOn())
            {
                this.traceTransfert(LIB_METHOD_GETFILE, aTempFilePath, fileRem.toStringDescr());
            }
            // Normalizes to an absolute path, and this is the value returned, so callers get a
            // full path even when they passed a relative one. An empty path is rejected here with
            // a CException.
            aTempFilePath = tempFilePathToFile(aTempFilePath, "AskGetFile", false).getAbsolutePath();
            global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient client = null;
            global::com.lornetro.x3.comm.util.CCommReply reply = null;
            try
            {
                if (fileRem != null)
                {
                    string adxServer = fileRem.getAdxServer();
                    // A non-empty server in the describer selects or creates a client for that
                    // "host:port" key; otherwise the default client is used.
                    if (adxServer != null && adxServer.Length != 0)
                    {
                        client = getSadFsqClientFromMap(adxServer);
                    }
                    else
                    {
                        client = pSadfsqClient;
                    }
                }
                reply = client.connect();
                if (isTraceDebugOn())
                {
                    traceReplyGetFile("CONNECT", reply);
                }
                // On a failed connect the exception is thrown with client already set, so the
                // finally block still calls deconnect.
                if (!reply.isOk())
                {
                    throwConnectExcepton(reply);
                }
                reply = client.askGetFile(fileRem, aTempFilePath);
                if (isTraceDebugOn())
                {
                    traceReplyGetFile("GETFILE", reply);
                }
                if (!reply.isOk())
                {
                    string key = "error.adxfile.cantgetfile";
                    throwTranfertException((global::com.lornetro.x3.comm.client.sadfsq.CSadfsqReply)reply, aRemoteFileDescriber, key);
                }
                return aTempFilePath;
            }
            catch (global::com.lornetro.util.CException aSadfsqException)
            {
                throw aSadfsqException;
            }
            finally
            {
                // The client stays null only if the failure happens before selection, and in that
                // case there is no connection to close. The deconnect reply is only traced, never
                // checked, so a disconnect failure cannot mask the transfer result.
                if (client != null)
                {
                    reply = client.deconnect();
                    if (isTraceDebugOn())
                    {
                        traceReplyGetFile("DECONNECT", reply);
                    }
                }
            }
        }
        
        // Rejects a null or empty describer first, then parses it. A CCommException from parsing
        // becomes a CException whose badpath message names the action, the parameter
        // "UIRemotePathFile" and the parser's message.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 14, 130, 201, 157, 130, 127, 14})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private global::com.lornetro.x3.comm.client.sadfsq.CSadFsqFile remoteDescriberToSadFsqFile(string aRemoteFileDescriber, string aActionId)
        {
            isDescriberDefined(aRemoteFileDescriber, aActionId);
            try
            {
                return new global::com.lornetro.x3.comm.client.sadfsq.CSadFsqFile(aRemoteFileDescriber);
            }
            catch (global::com.lornetro.x3.comm.util.CCommException ex)
            {
                string str = pLornetroResources.getMessage("error.adxfile.badpath", new object[] {
                    (object)aActionId, 
                    (object)"UIRemotePathFile", 
                    (object)ex.getMessage()});
                throw new global::com.lornetro.util.CException(-92, str);
            }
        }

        // Derives the temp file name and extension from the remote file, so a download keeps the
        // remote name after the timestamp prefix.
        [LineNumberTable(55)]
        private static string buildTempFilePath(global::com.lornetro.x3.comm.client.sadfsq.CSadFsqFile aRemoteSadFsqFile) => buildTempFilePath(aRemoteSadFsqFile.getFileName(), aRemoteSadFsqFile.getFileExt());
        
        // Level 9 matches the level used by every trace call in this class, so the check guards
        // exactly what gets emitted.
        [LineNumberTable(405)]
        private bool isTraceDebugOn() => pTracer.traceLevelFilter(9);
        
        // Logs the method, the local path and the remote file description as one trace entry.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 235, 130, 109, 109, 119, 119, 112, 
                111})]
        private void traceTransfert(string aMethod, string aTempFilePath, string aRemoteSadFsqFile)
        {
            // The buffer is obtained from the tracer and must be pushed back after tracing, so the
            // pop and push stay paired.
            global::com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
            traceBuffer.appendMethodName(aMethod);
            traceBuffer.appendDescr("TempFilePath", new string[] {
                        aTempFilePath});
            traceBuffer.appendDescr("RemoteSadFsqFile:", new string[] {
                        aRemoteSadFsqFile});
            pTracer.trace(this, 9, traceBuffer);
            pTracer.pushTraceBuffer(traceBuffer);
        }
        
        // Turns a local path into a File after rejecting a null or empty one. When aMustExist is
        // true, a missing file raises a CException whose badpath message wraps the doesnotexist
        // text, naming the path, the action and "xTECHFILEID". When it is false, no file-system
        // check is made.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 9, 161, 67, 137, 136, 140, 156, 
                159, 9, 143})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private global::java.io.File tempFilePathToFile(string aTempFilePath, string aActionId, bool aMustExist)
        {
            bool needed = aMustExist;
            isTempFilePathDefined(aTempFilePath, aActionId);
            File tempFile = new global::java.io.File(aTempFilePath);
            if (needed)
            {
                if (!tempFile.exists())
                {
                    string pathError = pLornetroResources.getMessage("error.adxfile.doesnotexist", new object[] {
                                (object)aTempFilePath});
                    string str = pLornetroResources.getMessage("error.adxfile.badpath", new object[] {
                                (object)aActionId, 
                                (object)"xTECHFILEID", 
                                (object)pathError});
                    throw new global::com.lornetro.util.CException(-91, str);
                }
            }
            return tempFile;
        }
        
        // Returns the client cached under aKey, or creates and caches one. For "srv1:1801" the
        // split at the first colon gives host "srv1" and port "1801". A key without a colon leaves
        // host and port null in the new config. New clients share the tracer, the activity
        // listener and the configured OS user, with standard timeouts, an unsecure connection and
        // an empty password.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 102, 130, 115, 135, 114, 99, 99, 
                127, 1, 110, 107, 172, 104, 136, 199, 
                199, 114, 103, 116, 143})]
        public virtual global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient getSadFsqClientFromMap(string aKey)
        {
            global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient result = (global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient)pSadfsqClientMap.get((object)aKey);
            if (result == null)
            {
                global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig.ft();
                global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig config = new global::com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig(pTracer);
                string host = null;
                string port = null;
                if (aKey.Contains(":"))
                {
                    int colonIdx = aKey.IndexOf(':');
                    host = aKey.Substring(0, colonIdx);
                    port = aKey.Substring(colonIdx + 1);
                }
                config.setHost(host);
                config.setPort(port);
                config.setStandardTimeOuts();
                config.setUnSecureConnexion();
                config.setOsUser(pConfigMapSadfsq.getAdxServerOsUser());
                config.setEmptyOsPass();
                global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient cSadfsqClient = new global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient(pTracer, config, pActivityListener);
                // Caching under the exact key passed in means later calls with the same server
                // string reuse this client.
                pSadfsqClientMap.put((object)aKey, (object)cSadfsqClient);
                result = cSadfsqClient;
            }
            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 239, 66, 112})]
        private void traceReplyGetFile(string aStep, global::com.lornetro.x3.comm.util.CCommReply aCommReply)
        {
            traceReply(LIB_METHOD_GETFILE, aStep, aCommReply);
        }
        
        // Builds the connect-failure message from the default client's server info and this
        // object's description, then appends the reply's own message on a new line.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 2, 98, 103, 127, 22, 117})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void throwConnectExcepton(global::com.lornetro.x3.comm.util.CCommReply aSadfsqReply)
        {
            global::java.lang.StringBuilder errBuffer = new global::java.lang.StringBuilder();
            errBuffer.append(pLornetroResources.getMessage("error.adxfile.cantconnect", new object[] {
                        (object)pSadfsqClient.getServerInfos(), 
                        (object)toStringDescr()}));
            errBuffer.append('\n').append(aSadfsqReply.getMessage());
            throw new global::com.lornetro.util.CException(-90, errBuffer.toString());
        }
        
        // Builds a transfer-failure message from the given resource key, the describer and the
        // server info, followed by the reply message and, for a CSadfsqReply, its decoded protocol
        // error.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 250, 98, 103, 127, 13, 117, 138})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void throwTranfertException(global::com.lornetro.x3.comm.util.CCommReply aSadfsqReply, string aRemoteFileDescriber, string aMessKey)
        {
            global::java.lang.StringBuilder errBuffer = new global::java.lang.StringBuilder();
            errBuffer.append(pLornetroResources.getMessage(aMessKey, new object[] {
                        (object)aRemoteFileDescriber, 
                        (object)pSadfsqClient.getServerInfos()}));
            errBuffer.append('\n').append(aSadfsqReply.getMessage());
            appendSadfsqMess(errBuffer, aSadfsqReply);
            throw new global::com.lornetro.util.CException(-91, errBuffer.toString());
        }
        
        // Shared emptiness check for both remote describers and local paths: null and "" are both
        // rejected with the given message key, the action id and the parameter id.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 45, 130, 140, 157, 143})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void isTempFilePathOrDescriberDefined(string FilePathOrDescriber, string aMessKey, string aActionId, string aParamId)
        {
            if (FilePathOrDescriber == null || FilePathOrDescriber.Length == 0)
            {
                string str = pLornetroResources.getMessage(aMessKey, new object[] {
                            (object)aActionId, 
                            (object)aParamId});
                throw new global::com.lornetro.util.CException(-90, str);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 237, 98, 112})]
        private void traceReplyPutFile(string aStep, global::com.lornetro.x3.comm.util.CCommReply aCommReply)
        {
            traceReply(LIB_METHOD_PUTFILE, aStep, aCommReply);
        }
        
        // Raised when overwriting is not allowed and the remote file is already present. The
        // message joins the cantputfile text with the cantoverwrite text on a new line.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 254, 130, 103, 127, 17, 127, 0})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void throwPutFileOverwriteException(string aRemoteFileDescriber)
        {
            global::java.lang.StringBuilder errBuffer = new global::java.lang.StringBuilder();
            errBuffer.append(pLornetroResources.getMessage("error.adxfile.cantputfile", new object[] {
                        (object)aRemoteFileDescriber, 
                        (object)pSadfsqClient.getServerInfos()}));
            errBuffer.append('\n').append(pLornetroResources.getMessage("error.adxfile.cantoverwrite"));
            throw new global::com.lornetro.util.CException(-93, errBuffer.toString());
        }
        
        // Validates a remote describer, reporting the parameter as "UIRemotePathFile".
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 50, 66, 117})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void isDescriberDefined(string aFilePath, string aActionId)
        {
            isTempFilePathOrDescriberDefined(aFilePath, "error.adxfile.nopath", aActionId, "UIRemotePathFile");
        }
        
        // Validates a local path, reporting the parameter as "xTECHFILEID"; it uses the same
        // nopath key as the describer check.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 48, 130, 117})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        private void isTempFilePathDefined(string aFilePath, string aActionId)
        {
            isTempFilePathOrDescriberDefined(aFilePath, "error.adxfile.nopath", aActionId, "xTECHFILEID");
        }
        
        // Sizes the builder with getLengthOfDescr so that a typical description fits without
        // regrowing.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(607)]
        public virtual string toStringDescr() => addDescrInSB(new global::java.lang.StringBuilder(getLengthOfDescr())).toString();
        
        // Adds a "SadfsqErr" line only for replies of type CSadfsqReply; for other replies the
        // builder is returned unchanged.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 86, 162, 137, 159, 3})]
        private global::java.lang.StringBuilder appendSadfsqMess(global::java.lang.StringBuilder aSB, global::com.lornetro.x3.comm.util.CCommReply aSadfsqReply)
        {
            if (aSadfsqReply is global::com.lornetro.x3.comm.client.sadfsq.CSadfsqReply)
            {
                aSB.append("\nSadfsqErr: ").append(global::com.lornetro.x3.comm.client.sadfsq.CSadfsqErr.errToString(((global::com.lornetro.x3.comm.client.sadfsq.CSadfsqReply)aSadfsqReply).getSadfsqErr()));
            }
            return aSB;
        }

        // Used only as the initial capacity of the builder in toStringDescr; it does not limit the
        // description's length.
        [LineNumberTable(349)]
        public virtual int getLengthOfDescr() => 256;

        // The description is the default client's own description, even when a transfer used
        // another client from the map.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 92, 162, 115})]
        public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
        {
            aSB.append(pSadfsqClient.toStringDescr());
            return aSB;
        }
        
        // Checks level 9 itself, so it emits nothing when tracing is off, whoever calls it. Each
        // entry holds the method name, the step label (CONNECT, GETFILE, PUTFILE or DECONNECT) and
        // the reply's description.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                158, 244, 130, 144, 109, 105, 105, 105, 
                112, 175})]
        private void traceReply(string aMethod, string aStep, global::com.lornetro.x3.comm.util.CCommReply aCommReply)
        {
            if (pTracer.traceLevelFilter(9))
            {
                global::com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName(aMethod);
                traceBuffer.append(aStep);
                aCommReply.addDescrInTB(traceBuffer);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }
        
        // Trace-buffer version of addDescrInSB, likewise describing only the default client.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 89, 162, 115})]
        public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
        {
            aTB.append(pSadfsqClient.toStringDescr());
            return aTB;
        }

        // Downloads to a generated temp path; the null argument makes the two-argument overload
        // build one.
        [LineNumberTable(242)]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        public virtual string getFile(string aRemoteFileDescriber) => getFile(aRemoteFileDescriber, (string)null);
        
        // Uploads a local file to the remote describer's location. When aCanOverWrite is false,
        // the method first asks for the remote file's size, and an OK reply is taken to mean that
        // the file exists, which raises an overwrite exception before any upload. Unlike getFile,
        // the configured default folder is not applied here, and the local file must already
        // exist.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 36, 97, 67, 99, 195, 142, 105, 
                179, 164, 105, 110, 140, 136, 99, 136, 
                136, 105, 141, 137, 232, 71, 132, 201, 
                137, 200, 144, 171, 105, 141, 137, 104, 
                254, 74, 132, 168, 105, 141, 232, 56, 
                135, 168, 105, 243, 52, 131, 201, 132, 
                168, 105, 141, 98})]
        [global::IKVM.Attributes.Throws("com.lornetro.util.CException")]
        public virtual void putFile(string aRemoteFileDescriber, bool aCanOverWrite, string aTempFilePath)
        {
            bool canOverWrite = aCanOverWrite;
            global::com.lornetro.x3.comm.util.CCommReply reply = null;
            global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient client = null;
            try
            {
                global::com.lornetro.x3.comm.client.sadfsq.CSadFsqFile fileRem = remoteDescriberToSadFsqFile(aRemoteFileDescriber, "AskPutFile");
                if (isTraceDebugOn())
                {
                    // Tracing here logs the path exactly as given, before it is checked for
                    // emptiness or existence.
                    this.traceTransfert(LIB_METHOD_PUTFILE, aTempFilePath, fileRem.toStringDescr());
                }
                if (fileRem != null)
                {
                    string adxServer = fileRem.getAdxServer();
                    if (adxServer != null && adxServer.Length != 0)
                    {
                        client = getSadFsqClientFromMap(adxServer);
                    }
                    else
                    {
                        client = pSadfsqClient;
                    }
                }
                else
                {
                    client = pSadfsqClient;
                }
                reply = client.connect();
                if (isTraceDebugOn())
                {
                    traceReplyPutFile("CONNECT", reply);
                }
                if (!reply.isOk())
                {
                    throwConnectExcepton(reply);
                }
                if (!canOverWrite)
                {
                    // Only the success of this reply is used; a failed size request lets the
                    // upload go ahead.
                    reply = client.askGetSize(fileRem);
                    if (reply.isOk())
                    {
                        throwPutFileOverwriteException(aRemoteFileDescriber);
                    }
                }
                // The existence check comes after connecting, so a missing local file is still
                // followed by deconnect in the finally block.
                java.io.File tempFile = tempFilePathToFile(aTempFilePath, "AskGetFile", true);
                reply = client.askPutFile(fileRem, tempFile);
                if (isTraceDebugOn())
                {
                    traceReplyPutFile("PUTFILE", reply);
                }
                if (!reply.isOk())
                {
                    string key = "error.adxfile.cantputfile";
                    throwTranfertException((global::com.lornetro.x3.comm.client.sadfsq.CSadfsqReply)reply, aRemoteFileDescriber, key);
                }
            }
            catch (global::com.lornetro.util.CException aSadfsqException)
            {
                throw aSadfsqException;
            }
            finally
            {
                // Runs on success and on every exception after a client was chosen, which closes
                // each connection opened above. The disconnect reply is traced but not checked.
                if (client != null)
                {
                    reply = client.deconnect();
                    if (isTraceDebugOn())
                    {
                        traceReplyPutFile("DECONNECT", reply);
                    }
                }
            }
        }
    }
}
