/*
 * Drives the opening handshake of a pooled client connection as framed JSON request and response
 * segments. createStartExchange queues a fixed launch segment, then a POST /$connections header
 * and body. listenSegment sends each incoming segment to one of four listeners, chosen by the
 * automaton's current state name. The connection-body listener keeps the returned id and uses the
 * returned challenge and method to queue a POST /$sessions header and a signed body, so the
 * session request goes out only after a valid connection response. Parsed responses collect in two
 * JSONObject fields under "header" and "body", and the catch blocks record failures in connectExp
 * and the error messages before rethrowing them as a RuntimeException.
 */
namespace com.lornetro.x3.comm.client.lornetro.pool
{
    #region Imports

    using CArrayUtils = com.lornetro.util.CArrayUtils;

    using CBytesFacilities = com.lornetro.util.CBytesFacilities;

    using CConfig = com.lornetro.util.CConfig;

    using CXFileText = com.lornetro.util.CXFileText;

    using CBase64Encoder = com.lornetro.util.encoder.CBase64Encoder;

    using JSONObject = com.lornetro.util.json.JSONObject;

    using CKeyPairSerializer = evtarix.x3.crypto.CKeyPairSerializer;

    using ILornetroClient = evtarix.x3.comm.protocol.client.ILornetroClient;

    using ITracer = com.lornetro.tracecli.ITracer;

    using CSegment = com.lornetro.x3.comm.protocol.CSegment;

    using CSegmentBinary = com.lornetro.x3.comm.protocol.CSegmentBinary;

    using AutoAttribute = evtarix.x3.comm.protocol.AutoAttribute;

    using File = java.io.File;

    using ArrayList = java.util.ArrayList;

    using Arrays = java.util.Arrays;

    using Exception = java.lang.Exception;

    using Integer = java.lang.Integer;

    using RuntimeException = java.lang.RuntimeException;

    using Throwable = java.lang.Throwable;

    using String = java.lang.String;

    using Signature = java.security.Signature;

    using ByteCodeHelper = global::IKVM.Runtime.ByteCodeHelper;  //for map exception

    #endregion


    /// <summary>
    /// Registers the class under the name "IFusionClient" through AutoAttribute.
    /// </summary>
    [AutoAttribute("IFusionClient")]
    public class CPoolClientSafeV2 : CPoolClient
    {
        #region Constants
        //request attributes
        public const string REQSVC = "requestSvc";
        public const string FORMATSVC = "formatSvc";
        public const string RQ_TR_HOST = "th";
        public const string RQ_TR_PORT = "tp";
        public const string RQ_TR_LEVEL = "tl";
        public const string RQ_TR_ON = "ts";
        public const string OPENFUNCTIONSPGM = "GESUSER:CONNECT_FONCTION";
        public const string X3FUNC = "lornetro.wkf";
        //Session setting session & login
        public const string SESSSETTINGS = "SessionSettings";
        public const string USRPRF = "usrProfile";
        public const string CDLANG = "cdLang";
        public const string WEBCLI = "webClient";
        public const string WEBCLIS = "webClients";
        public const string LBL_RSRC = "Technical Structure modelizing web client";
        public const string X3WEBCLI = "x3WebClient";
        public const string TYPEIMPL = "typeImplementation";
        /// <summary>
        /// These four values equal the state-name literals that listenSegment compares against,
        /// with the connection pair first and the session pair second.
        /// </summary>
        public const string CONNECTBODYRESP = "$CONNECTBODYRESP";
        public const string CONNECTHEADRESP = "$CONNECTHEADRESP";
        public const string SESSIONHEADRESP = "$SESSIONHEADRESP";
        public const string SESSIONBODYRESP = "$SESSIONBODYRESP";
        public const string FMTEXT = "fmtExt";

        /// <summary>
        /// Mimics a Java enum that maps a three-letter language code to a lower-case locale tag.
        /// Each constant passes its own name and an ordinal to java.lang.Enum, and the ordinals run
        /// 0 to 18 in declaration order.
        /// </summary>
        public sealed class LangX3Iso : java.lang.Enum
        {
            /// <summary>
            /// French
            /// </summary>
            public static readonly LangX3Iso FRA = new LangX3Iso("FRA", 0, "fr-fr");
            /// <summary>
            /// English
            /// </summary>
            public static readonly LangX3Iso ENG = new LangX3Iso("ENG", 1, "en-us");
            /// <summary>
            /// Italian
            /// </summary>
            public static readonly LangX3Iso ITA = new LangX3Iso("ITA", 2, "it-it");
            /// <summary>
            /// Spanish
            /// </summary>
            public static readonly LangX3Iso SPA = new LangX3Iso("SPA", 3, "es-es");
            /// <summary>
            /// Portuguese
            /// </summary>
            public static readonly LangX3Iso POR = new LangX3Iso("POR", 4, "pt-pt");
            /// <summary>
            /// German
            /// </summary>
            public static readonly LangX3Iso GER = new LangX3Iso("GER", 5, "de-de");
            /// <summary>
            /// Dutch
            /// </summary>
            public static readonly LangX3Iso DUT = new LangX3Iso("DUT", 6, "nl-nl");
            /// <summary>
            /// British
            /// </summary>
            public static readonly LangX3Iso BRI = new LangX3Iso("BRI", 7, "en-gb");
            /// <summary>
            /// Turkish
            /// </summary>
            public static readonly LangX3Iso TUR = new LangX3Iso("TUR", 8, "tr-tr");
            /// <summary>
            /// Polish
            /// </summary>
            public static readonly LangX3Iso POL = new LangX3Iso("POL", 9, "pl-pl");
            /// <summary>
            /// Arabic
            /// </summary>
            public static readonly LangX3Iso ARA = new LangX3Iso("ARA", 10, "ar-sa");
            /// <summary>
            /// Chinese Simplified
            /// </summary>
            public static readonly LangX3Iso CHI = new LangX3Iso("CHI", 11, "zh-cn");
            /// <summary>
            /// Hebrew
            /// </summary>
            public static readonly LangX3Iso HEB = new LangX3Iso("HEB", 12, "iw-il");
            /// <summary>
            /// Romanian
            /// </summary>
            public static readonly LangX3Iso RUM = new LangX3Iso("RUM", 13, "ro-ro");
            /// <summary>
            /// Chinese Traditional
            /// </summary>
            public static readonly LangX3Iso CHT = new LangX3Iso("CHT", 14, "zh-tw");
            /// <summary>
            /// Canadian
            /// </summary>
            public static readonly LangX3Iso CAN = new LangX3Iso("CAN", 15, "fr-ca");
            /// <summary>
            /// Hungarian
            /// </summary>
            public static readonly LangX3Iso HUN = new LangX3Iso("HUN", 16, "hu-hu");
            /// <summary>
            /// Czech
            /// </summary>
            public static readonly LangX3Iso CZE = new LangX3Iso("CZE", 17, "cs-cz");
            /// <summary>
            /// Russian
            /// </summary>
            public static readonly LangX3Iso RUS = new LangX3Iso("RUS", 18, "ru-ru");

            /// <summary>
            /// Holds the same 19 constants in ordinal order; valueOf searches it and values copies
            /// it.
            /// </summary>
            private static readonly LangX3Iso[] allValues = new LangX3Iso[]
            {
                FRA, ENG, ITA, SPA, POR, GER, DUT, BRI, TUR, POL,
                ARA, CHI, HEB, RUM, CHT, CAN, HUN, CZE, RUS
            };

            /// <summary>
            /// Locale tag sent as the accept-language value of both request headers.
            /// </summary>
            private readonly string iso;

            private LangX3Iso(string name, int ordinal, string iso)
                : base(name, ordinal)
            {
                this.iso = iso;
            }

            public static LangX3Iso[] values()
            {
                // Returns a copy, so a caller that writes into the returned array cannot change
                // the shared table.
                return (LangX3Iso[])allValues.Clone();
            }

            /// <summary>
            /// Finds a constant by a linear, case-sensitive match on its name, so "ger" is not
            /// found while "GER" is. A null name throws NullPointerException and an unknown name
            /// throws IllegalArgumentException, as Java's generated valueOf does.
            /// </summary>
            public static LangX3Iso valueOf(string name)
            {
                if (name == null)
                    throw new java.lang.NullPointerException("Name is null");
                foreach (LangX3Iso lang in allValues)
                {
                    if (lang.name().Equals(name))
                        return lang;
                }
                throw new java.lang.IllegalArgumentException("No enum constant com.lornetro.x3.comm.client.lornetro.pool.CPoolClientSafeV2.LangX3Iso." + name);
            }

            public static string getIsoLang(string x3code)
            {
                // For example, "GER" resolves to GER and returns "de-de". An unknown code lets
                // valueOf's IllegalArgumentException escape to the header builder that asked for
                // it.
                return valueOf(x3code).iso;
            }
        }
        #endregion Constantes

        #region FieldsFromContext
        /// <summary>
        /// Set from the "id" of the connection response body and sent back as "connectionId" in the
        /// session request body, so it must be set before getSegmentSessionLornetroBody runs.
        /// </summary>
        private string x3RuntimeConnectionId;
        #endregion

        #region Fields
        /// <summary>
        /// It is readonly and initialized to null with no assignment in the constructor, and it is
        /// the value given for the session body's "sessionType" key.
        /// </summary>
        private readonly string sessionType = null;

        /// <summary>
        /// Created on first use by either connection listener; the header is stored under "header"
        /// and the body under "body".
        /// </summary>
        private JSONObject x3ConnectionResponse = null;

        /// <summary>
        /// Built the same way as x3ConnectionResponse, but filled by the two session listeners.
        /// </summary>
        private JSONObject x3SessionResponse = null;

        private readonly int adxType = 12;
        #endregion

        //////////////////////////////////////////////////////////////////////
        //SEGMENTS BUILDER ///////////////////////////////////////////////////
        //////////////////////////////////////////////////////////////////////
        #region SegmentBuilders
        protected internal override CSegment getSegmentLaunchServer()
        {
            byte[] segment;

            // Builds a fixed four-byte segment that is sent as is, without the length-and-type
            // frame that getFrameInByte adds to the JSON segments.
            try
            {
                segment = new byte[4]
            {
              (byte) 0,
              (byte) 7,
              (byte) 3,
              (byte) 1
            };
                return new CSegmentBinary(this.pTracer, this.mustTraceThisCommCli(), segment);
            }
            catch (System.Exception ex)
            {
                // A caught exception that does not map to java.lang.Exception is rethrown
                // unchanged. Otherwise its message and the exception are recorded on the client
                // before being wrapped.
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                this.connectExp = e;
                throw new RuntimeException("can't performed getSegmentLaunchServer ", e);
            }
        }

        /// <summary>
        /// Builds the header frame of the connection request: a JSON object with method, url,
        /// content type and the locale tag for the context language. It throws a plain Exception
        /// when there is no active request, and it has no catch of its own, so createStartExchange
        /// records that failure.
        /// </summary>
        protected internal virtual CSegment getSegmentConnectLornetroHeader()
        {
            byte[] bodyBytes = null;
            if (this.getActiveRequest() != null)
            {
                JSONObject connectLornetroReqHeader = new JSONObject();
                connectLornetroReqHeader.put("method", (object)"POST");
                connectLornetroReqHeader.put("url", (object)"/$connections");
                connectLornetroReqHeader.put("content-type", (object)"application/json");
                string lang = CPoolClientSafeV2.LangX3Iso.getIsoLang(this.getLornetroContext().getLanguage());
                connectLornetroReqHeader.put("accept-language", (object)lang);
                // The indented text from toString(2) is what gets encoded and sent, so the bytes
                // on the wire contain the same line breaks and spaces as the traced text.
                bodyBytes = String.instancehelper_getBytes(connectLornetroReqHeader.toString(2), "UTF-8");
                this.getTracer().trace(String.format("getSegmentConnectLornetroHeader : %s", Arrays.copyOf(new object[1] { (object)connectLornetroReqHeader.toString(2)}, 1)));
            }
            else
            {
                throw new Exception("connectionRequest is null - can't start Challenge between X3 and Web Server");
            }
            // The true flag makes the frame carry type byte 1, which marks a header frame.
            return new CSegmentBinary(this.pTracer, this.mustTraceThisCommCli(), this.getFrameInByte(bodyBytes, true));
        }

        /// <summary>
        /// Builds the body frame of the connection request from the context's folder and, when
        /// needed, an explicit server name.
        /// </summary>
        protected internal virtual CSegment getSegmentConnectLornetroBody()
        {
            byte[] bodyBytes = null;
            if (this.getActiveRequest() != null)
            {
                JSONObject connectLornetroReqBody = new JSONObject();
                string hostname = this.pLornetroContext.getServerHostname();

                string x3AppliHostname = this.pLornetroContext.getX3ServerAppliHostname();
                // The server name is added only when it is set and its lower-case form does not
                // already contain the lower-case server hostname. For example, "APP01.corp" with
                // hostname "app01" leaves "server" out, while "db02" with hostname "app01" adds
                // it.
                if ((object)x3AppliHostname != null && !String.instancehelper_toLowerCase(x3AppliHostname).Contains(String.instancehelper_toLowerCase(hostname)))
                    connectLornetroReqBody.put("server", (object)x3AppliHostname);
                connectLornetroReqBody.put("folder", (object)this.pLornetroContext.getX3Folder());
                bodyBytes = String.instancehelper_getBytes(connectLornetroReqBody.toString(2), "UTF-8");
                this.getTracer().trace(String.format("getSegmentConnectLornetro : %s", Arrays.copyOf(new object[1] { (object)connectLornetroReqBody.toString(2)}, 1)));
            }
            else
            {
                throw new Exception("connectionRequest is null - can't start Challenge between X3 and Web Server");
            }

            // The false flag makes the frame carry type byte 3, which marks a body frame.
            return new CSegmentBinary(this.pTracer, this.mustTraceThisCommCli(), this.getFrameInByte(bodyBytes, false));
        }

        /// <summary>
        /// Frames a payload as a length field, one type byte, then the payload itself. The length
        /// counts the type byte, so a 10-byte JSON body gets length 11 (in whatever width
        /// intToBytes produces), then byte 1 for a header or 3 for a body, then the 10 bytes.
        /// </summary>
        private byte[] getFrameInByte(byte[] param, bool header)
        {
            ArrayList frame = new ArrayList();

            byte[] lengthBytes = CBytesFacilities.intToBytes(param.Length + 1);
            foreach (byte lengthByte in lengthBytes)
                frame.add(java.lang.Byte.valueOf(lengthByte));

            frame.add(java.lang.Byte.valueOf(header ? (byte)1 : (byte)3));

            foreach (byte paramByte in param)
                frame.add(java.lang.Byte.valueOf(paramByte));

            // Bytes are collected as boxed java.lang.Byte values in an ArrayList, then unboxed
            // back to a primitive array for CSegmentBinary.
            java.lang.Byte[] frameBytes = (java.lang.Byte[])frame.toArray(new java.lang.Byte[frame.size()]);
            return CArrayUtils.toPrimitive(frameBytes);
        }


        #endregion

        //////////////////////////////////////////////////////////////////////
        //FIELD ACCESSOR /////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////////////////
        #region FieldAccessors
        public virtual string getX3RuntimeConnectionId()
        {
            return this.x3RuntimeConnectionId;
        }

        /// <summary>
        /// Signs the UTF-8 bytes of the user name, a NUL character and the challenge with
        /// SHA256withRSA, then returns the Base64 text with newlines removed. For example, user
        /// "ADMIN" and challenge "abc" sign the bytes of "ADMIN\0abc". Any failure, including key
        /// loading, is wrapped in a RuntimeException without being recorded on a client, because
        /// the method is static.
        /// </summary>
        public static string getSignature(
      string user,
      string Challenge,
      string keypath,
      string osUser,
      string hostname,
      string encPassphrase)
        {
            string str;
            try
            {
                Signature instance1 = Signature.getInstance("SHA256withRSA");
                // With the CConfig.use_SYRASVR1_key switch set, a fixed key pair is used and the
                // key path, passphrase, hostname and OS user are ignored. Otherwise all four are
                // passed to load the private key.
                if (CConfig.use_SYRASVR1_key)
                    instance1.initSign(CKeyPairSerializer.geSYRASVR1PrivateKey());
                else
                    instance1.initSign(CKeyPairSerializer.getPrivateKey(keypath, encPassphrase, hostname, osUser));
                byte[] bytes = String.instancehelper_getBytes(user + '\0'.ToString() + Challenge, "UTF-8");
                instance1.update(bytes);
                byte[] bytes1 = instance1.sign();
                CBase64Encoder base64Encoder = new CBase64Encoder(bytes1);
                string alpha0 = base64Encoder.getString();
                // The encoder's output may be split into lines, and the signature has to travel as
                // a single-line JSON string.
                str = alpha0.Replace("\n", "");
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                throw new RuntimeException(e);
            }
            return str;
        }

        public virtual void setX3RuntimeConnectionId(string id)
        {
            this.x3RuntimeConnectionId = id;
        }
        #endregion

        /// <summary>
        /// Builds the header frame of the session request. It has the same fields as the connection
        /// header plus an authorization value, and its url is /$sessions. It is called only from
        /// listenDollarConnectionResponseBody, once the connection id is known.
        /// </summary>
        protected internal virtual CSegment getSegmentSessionLornetroHeader()
        {
            byte[] bodyBytes = null;

            try
            {
                if (this.getActiveRequest() != null)
                {
                    JSONObject connectLornetroReqHeader = new JSONObject();
                    connectLornetroReqHeader.put("method", (object)"POST");
                    connectLornetroReqHeader.put("url", (object)"/$sessions");
                    connectLornetroReqHeader.put("content-type", (object)"application/json");
                    connectLornetroReqHeader.put("accept-language", (object)CPoolClientSafeV2.LangX3Iso.getIsoLang(this.getLornetroContext().getLanguage()));
                    connectLornetroReqHeader.put("authorization", (object)"x3-challange");
                    bodyBytes = String.instancehelper_getBytes(connectLornetroReqHeader.toString(2), "UTF-8");
                    this.getTracer().trace(String.format("getSegmentSessionLornetroHeader : %s", Arrays.copyOf(new object[1] { (object)connectLornetroReqHeader.toString(2)}, 1)));
                }
                else
                {
                    throw new Exception("connectionRequest is null - can't start Challenge between X3 and Web Server");
                }
                return new CSegmentBinary(this.pTracer, this.mustTraceThisCommCli(), this.getFrameInByte(bodyBytes, true));
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                this.connectExp = e;
                throw new RuntimeException("can't build LornetroStartReq", e);
            }
        }


        /// <summary>
        /// Builds the signed session body from the stored connection id, the server's challenge and
        /// the auth method it named. The body also holds a "fusionTech" object with the remote
        /// protocol number and the runtime trace options, plus an empty "preferences" object.
        /// </summary>
        protected internal virtual CSegment getSegmentSessionLornetroBody(
            string Challenge,
            string crypto)
        {
            byte[] bodyBytes = null;
            try
            {
                if (this.getActiveRequest() != null)
                {
                    JSONObject adockerReqBody = new JSONObject();
                    adockerReqBody.put("connectionId", (object)this.getX3RuntimeConnectionId());
                    adockerReqBody.put("sessionType", (object)this.sessionType);
                    
                    adockerReqBody.put("adxtyp", 12);

                    string serverHostname = this.getConfig().getProperty("all.host.localhost");
                    // The public key name is the configured key prefix followed by the local host
                    // name with dots turned into underscores, so "srv.local" gives the prefix plus
                    // "srv_local". The ternary binds after the concatenation, so with the
                    // fixed-key switch set the whole name is just "SYRASVR1".
                    string hostName = serverHostname.Replace(".", "_");
                    string strkey = CConfig.use_SYRASVR1_key ? "SYRASVR1" : this.getConfig().getProperty("all.host.webserver.publickey") + hostName;

                    JSONObject adockerReqBodyAuth = new JSONObject();
                    string str1 = this.getLornetroContext().getX3UserId();

                    // The auth object is attached before it is filled; later puts still appear in
                    // the output because the body holds a reference to the same JSONObject.
                    adockerReqBody.put("auth", (object)adockerReqBodyAuth);
                    adockerReqBodyAuth.put("method", (object)crypto);
                    adockerReqBodyAuth.put("pubkey", (object)strkey);
                    adockerReqBodyAuth.put("user", (object)str1);

                    // The private key path is built from the key-pair directory and the key file
                    // name, joined by the platform separator.
                    string path = this.getConfig().getProperty("all.host.webserver.keypairpath") + File.separatorChar.ToString() + this.getConfig().getProperty("all.host.webserver.privatekey");

                    string adxadminPath = this.getConfig().getProperty("all.host.installtoolspath") + File.separatorChar.ToString() + "TOOLS" + File.separatorChar.ToString() + "ADXADMIN" + File.separatorChar.ToString();
                    // The OS user is read from CONFIG/.userSuccess under the ADXADMIN tools
                    // folder, or from .user in that folder when the first file is absent.
                    CXFileText userFile = new CXFileText(adxadminPath + "CONFIG" + File.separatorChar.ToString() + ".userSuccess");
                    if (!userFile.exists())
                        userFile = new CXFileText(adxadminPath + ".user");

                    // Carriage returns and line feeds are stripped and the text is lower-cased, so
                    // a file holding "Admin\r\n" yields "admin" as the OS user for key loading.
                    string str4 = String.instancehelper_toLowerCase(userFile.readAll().Replace("\r", "").Replace("\n", ""));

                    adockerReqBodyAuth.put("signature", (object)CPoolClientSafeV2.getSignature(str1, Challenge, path, str4, this.getConfig().getProperty("all.host.localhost"), this.getConfig().getProperty("all.host.webserver.passphrase")));

                    JSONObject adockerReqBodyFtech = new JSONObject();

                    adockerReqBody.put("fusionTech", (object)adockerReqBodyFtech);
                    adockerReqBodyFtech.put("protocol", (object)Integer.toString(this.getRemoteProtocolNum()));
                    adockerReqBodyFtech.put("runtimeOption", (object)this.pLornetroContext.getX3RuntimeTraceOptions());

                    adockerReqBody.put("preferences", (object)new JSONObject());

                    bodyBytes = String.instancehelper_getBytes(adockerReqBody.toString(2), "UTF-8");
                    this.getTracer().trace(String.format("getSegmentSessionLornetroBody : %s", Arrays.copyOf(new object[1] { (object)adockerReqBody.toString(2)}, 1)));
                }
                else
                {
                    throw new Exception("connectionRequest is null - can't start Challenge between X3 and Web Server");
                }
                return new CSegmentBinary(this.pTracer, this.mustTraceThisCommCli(), this.getFrameInByte(bodyBytes, false));
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                // The RuntimeException from getSignature is caught here as well, so a signing
                // failure is recorded on the client and wrapped a second time.
                this.connectExp = e;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                throw new RuntimeException("Can't build LornetroStartReq", e);
            }
        }

        /// <summary>
        /// Handles the first response segment after the connection request by parsing its UTF-8
        /// bytes as JSON and storing them under "header". A segment that is not a CSegmentBinary is
        /// ignored, and the method still returns true. Invalid JSON lands in the catch and becomes
        /// a RuntimeException.
        /// </summary>
        public virtual bool listenDollarConnectionResponseHeader(
            CSegment aSegment)
        {
            try
            {
                if (this.x3ConnectionResponse == null)
                    this.x3ConnectionResponse = new JSONObject();
                if (aSegment is CSegmentBinary)
                {
                    string str = String.newhelper(((CSegmentBinary)aSegment).getStream(), "UTF-8");
                    JSONObject jsonObject = new JSONObject(str);
                    this.getTracer().trace(String.format("listenDollarConnectionResponseHeader : %s", Arrays.copyOf(new object[1]
                        { (object)jsonObject.toString(2) }, 1)));
                    this.x3ConnectionResponse.put("header", (object)jsonObject);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.connectExp = e;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                throw new RuntimeException("can't read $connection header", e);
            }
        }


        /// <summary>
        /// Handles the connection response body. Any JSON whose text contains "diagnos" is treated
        /// as a server error. Otherwise the "id" and "auth" values are required, and this reply
        /// triggers the whole session request.
        /// </summary>
        public virtual bool listenDollarConnectionResponseBody(
            CSegment aSegment)
        {
            try
            {
                if (this.x3ConnectionResponse == null)
                    this.x3ConnectionResponse = new JSONObject();
                if (aSegment is CSegmentBinary)
                {
                    string str = String.newhelper(((CSegmentBinary)aSegment).getStream(), "UTF-8");
                    JSONObject jsonObject = new JSONObject(str);
                    this.getTracer().trace(String.format("listenDollarConnectionResponseBody : %s", Arrays.copyOf(new object[1]
                        { (object)jsonObject.toString(2) }, 1)));
                    // The match is a substring test on the whole serialized object, so it fires
                    // whether "diagnos" appears in a key or in a value. The thrown message is the
                    // full JSON text.
                    if (jsonObject.toString().Contains("diagnos"))
                    {
                        throw new Exception(jsonObject.toString());
                    }
                    else
                    {
                        this.x3ConnectionResponse.put("body", (object)jsonObject);
                        if (jsonObject.isNull("auth") || jsonObject.isNull("id"))
                        {
                            throw new Exception("response invalid auth object or cid object not present");
                        }
                        else
                        {
                            // The id must be stored before getSegmentSessionLornetroBody runs,
                            // because that method reads it back through getX3RuntimeConnectionId.
                            this.setX3RuntimeConnectionId(jsonObject.getString("id"));
                            JSONObject auth = (JSONObject)jsonObject.get("auth");
                            CSegment segmentSessionLornetroHeader = this.getSegmentSessionLornetroHeader();
                            // The header is queued before the body so the server receives them in
                            // that order. The session body is built only after the header has been
                            // queued.
                            this.automate.askWriteSegment(segmentSessionLornetroHeader);
                            CSegment lornetroBody = this.getSegmentSessionLornetroBody(auth.optString("challenge"), auth.optString("method"));
                            this.automate.askWriteSegment(lornetroBody);
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.connectExp = e;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                // A RuntimeException from the session builders is rethrown as is, so it is not
                // wrapped twice. Any other exception, such as a diagnostic or missing-field
                // Exception, is wrapped here.
                if (e is RuntimeException)
                    throw e;
                throw new RuntimeException("can't performed listenDollarConnectionResponseBody ", e);
            }
        }

        /// <summary>
        /// Handles the session response header in the same way as the connection header, but stores
        /// it in x3SessionResponse.
        /// </summary>
        public virtual bool listenDollarSessionResponseHeader(CSegment aSegment)
        {
            try
            {
                if (this.x3SessionResponse == null)
                    this.x3SessionResponse = new JSONObject();

                if (aSegment is CSegmentBinary)
                {
                    string str = String.newhelper(((CSegmentBinary)aSegment).getStream(), "UTF-8");
                    JSONObject jsonObject = new JSONObject(str);
                    this.getTracer().trace(String.format("listenDollarSessionResponseHeader : %s", Arrays.copyOf(new object[1] { (object)jsonObject.toString(2)}, 1)));
                    this.x3SessionResponse.put("header", (object)jsonObject);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.connectExp = e;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                throw new RuntimeException("can't read $connection header");
            }
        }


        /// <summary>
        /// Handles the final handshake reply. A body containing "diagnos" anywhere becomes an
        /// exception carrying the full JSON text. Otherwise the body is stored under "body" in
        /// x3SessionResponse, and nothing further is queued.
        /// </summary>
        public virtual bool listenDollarSessionResponseBody(CSegment aSegment)
        {
            try
            {
                if (this.x3SessionResponse == null)
                    this.x3SessionResponse = new JSONObject();
                if (aSegment is CSegmentBinary)
                {
                    string str = String.newhelper(((CSegmentBinary)aSegment).getStream(), "UTF-8");
                    JSONObject jsonObject = new JSONObject(str);
                    this.getTracer().trace(String.format("listenDollarSessionResponseBody : %s", Arrays.copyOf(new object[1] { (object)jsonObject.toString(2)}, 1)));
                    if (jsonObject.toString().Contains("diagnos"))
                    {
                        throw new Exception(jsonObject.toString());
                    }
                    else
                        this.x3SessionResponse.put("body", (object)jsonObject);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.connectExp = e;
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                throw new RuntimeException("can't read $connection header", e);
            }
        }

        //////////////////////////////////////////////////////////////////////
        //CONSTRUCTOR/ ///////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////////////////
        public CPoolClientSafeV2(
          ITracer aTracer,
          CLornetroConfig aLornetroConfig,
          CPoolEntry aPoolEntry,
          ILornetroClient.ETypeClient aType)
          : base(aTracer, aLornetroConfig, aPoolEntry, aType)
        {
        }

        //////////////////////////////////////////////////////////////////////
        //create the start connect exchange //////////////////////////////////
        //////////////////////////////////////////////////////////////////////
        protected internal override void createStartExchange()
        {
            // Queues the three opening segments in the order they must reach the server: the fixed
            // launch segment, the connection header, then the connection body. An exception from
            // any of them stops the rest from being queued.
            try
            {
                this.automate.askWriteSegment(this.getSegmentLaunchServer());
                this.automate.askWriteSegment(this.getSegmentConnectLornetroHeader());
                this.automate.askWriteSegment(this.getSegmentConnectLornetroBody());
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                this.connectExp = e;
                // Unlike the other catch blocks, this one also prints the stack trace before
                // recording the failure and wrapping it.
                Throwable.instancehelper_printStackTrace(e);
                this.addErrMess(Throwable.instancehelper_getMessage(e));
                throw new RuntimeException(e);
            }
        }



        /// <summary>
        /// Routes a segment to the listener for the automaton's current state. It compares state
        /// names as literals that equal the CONNECTHEADRESP, CONNECTBODYRESP, SESSIONHEADRESP and
        /// SESSIONBODYRESP constants. Any other state, or a null automaton, falls through to the
        /// base class listener.
        /// </summary>
        public override bool listenSegment(CSegment aSegment)
        {
            if (this.automate != null)
            {
                if (this.automate.getState().getName().Equals("$CONNECTHEADRESP"))
                    return this.listenDollarConnectionResponseHeader(aSegment);
                if (this.automate.getState().getName().Equals("$CONNECTBODYRESP"))
                    return this.listenDollarConnectionResponseBody(aSegment);
                if (this.automate.getState().getName().Equals("$SESSIONHEADRESP"))
                    return this.listenDollarSessionResponseHeader(aSegment);
                if (this.automate.getState().getName().Equals("$SESSIONBODYRESP"))
                    return this.listenDollarSessionResponseBody(aSegment);
            }
            return base.listenSegment(aSegment);
        }
    }
}
