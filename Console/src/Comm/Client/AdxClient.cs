/*
 * Runs remote programs on a server through a protocol client: Init builds a config with timeouts,
 * and a context carrying OS and X3 credentials, folder, language and today's date, and then
 * creates the client. SendCallRemote connects on demand, sends the program name with its string
 * and int arguments, gathers reply messages on failure, and copies returned parameters back into a
 * list by parameter number. Changing the timeout replaces the client, so the connection is dropped
 * and the next call reconnects. Calls report status as strings, with the OK constant meaning
 * success.
 */
using System;
using System.Collections;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary> Adx client. </summary>
    public class AdxClient : AdxServer
    {
        /// <summary>
        /// Context with credentials, folder and language; built once in Init and passed to every
        /// connect.
        /// </summary>
        protected CLornetroContext _adxContext;
        protected CLornetroConfig _adxConfig;
        /// <summary>
        /// Replaced by Init and SetTimeout; IsServerConnected reads only this object, so replacing
        /// it makes the instance count as disconnected.
        /// </summary>
        protected CLornetroClient _adxClient;
        protected CLornetroReply _adxConnectReply;
        /// <summary>
        /// Rebuilt for each SendCallRemote call; only the latest arguments are kept.
        /// </summary>
        protected CLornetroSpgmArgs _args;

        //  Optional: Traces CHANNEL, can be used to filter LOG4NET file with xml file with only the lines with an element NDC, 
        private readonly string __strTracesChannel = "ADXCLI";

        /// <summary>
        /// Exposes the private channel name to the base class through the overridden property.
        /// </summary>
        protected override string _strTracesChannel => __strTracesChannel;



        /// <summary>
        /// Base initialization runs first because the timeouts and tracer used below come from it.
        /// </summary>
        protected void Init(Config pConfig)
        {
            base.Init(pConfig);

            // Create instance of config with optional tracer
            _adxConfig = CLornetroConfig.getDefaultConfig(_traceur);

            // Set connection timeout
            _adxConfig.setProperty("x3server.timeout.sequence", Convert.ToString(_nTimeoutDefault));
            // Both the sequence and the reply timeouts get the same default value.
            _adxConfig.setProperty("x3server.timeout.reply", Convert.ToString(_nTimeoutDefault));

            _adxContext = new CLornetroContext();
            _adxContext.setX3ServerHostname(GetHostName());
            _adxContext.setX3ServerPort(GetPort());
            _adxContext.setOSUserId(GetUser());
            _adxContext.setOSPassword(GetPwd());
            _adxContext.setX3Folder(GetX3Folder());
            _adxContext.setX3UserId(GetX3User());
            _adxContext.setX3Password(GetX3Pwd());
            _adxContext.setX3Language(GetX3Lang());
            _adxContext.setX3Date(CStringFacilities.getValueTimeStringAAAAMMJJ());
            // Server priority (1/n)
            _adxContext.setX3SessionWeight(11);
            // Any previous client is disconnected before being replaced, so calling Init again
            // closes an open connection.
            _adxClient?.deconnect();
            _adxClient = new CLornetroClient(_traceur, _adxConfig);
        }


        public string GetX3Folder()
        {
            return _strX3Folder;
        }

        public string GetX3User()
        {
            return _strX3User;
        }


        public string GetX3Pwd()
        {
            return _strX3Pwd;
        }


        public string GetX3Lang()
        {
            return _strX3Lang;
        }

        /// <summary>
        /// Assigned in the constructors before Init runs, because Init reads them through the
        /// getters; moving Init earlier would put null values into the context.
        /// </summary>
        private readonly string _strX3Folder;
        private readonly string _strX3User;
        private readonly string _strX3Pwd;
        private readonly string _strX3Lang;

        /// <summary> Initialize class </summary>
        /// <param name="pstrX3Folder">.</param>
        /// <param name="pstrX3User">.</param>
        /// <param name="pstrX3Passwd">.</param>
        /// <param name="pstrX3lang">.</param>
        /// <param name="pServeur">The server.</param>
        /// <param name="pConfig"> .</param>
        public AdxClient(string pstrX3Folder, string pstrX3User, string pstrX3Passwd, string pstrX3lang, IServer pServeur, Config pConfig) : base(pServeur.GetHostName(), pServeur.GetPort(), pServeur.GetUser(), pServeur.GetPwd(), pConfig)
        {
            _strX3Folder = pstrX3Folder;
            _strX3User = pstrX3User;
            _strX3Pwd = pstrX3Passwd;
            _strX3Lang = pstrX3lang;


            Init(pConfig);
        }




        public AdxClient(string pstrX3Folder, string pstrX3User, string pstrX3Passwd, string pstrX3lang, string pstrHostName, string pstrPort, string adxUsername, string adxPassword, Config pConfig) : base(pstrHostName, pstrPort, adxUsername, adxPassword, pConfig)
        {
            _strX3Folder = pstrX3Folder;
            _strX3User = pstrX3User;
            _strX3Pwd = pstrX3Passwd;
            _strX3Lang = pstrX3lang;


            Init(pConfig);
        }

        /// <summary> Sets the connection timeout </summary>
        public void SetTimeout(int pnTimeOut)
        {
            // The current connection is dropped first; the new client created with the updated
            // config starts disconnected and SendCallRemote reconnects it.
            _adxClient.deconnect();
            _adxConfig.setProperty("x3server.timeout.sequence", Convert.ToString(pnTimeOut));
            _adxConfig.setProperty("x3server.timeout.reply", Convert.ToString(pnTimeOut));
            _adxClient = new CLornetroClient(_traceur, _adxConfig);
        }

        public void SetLongTimeout()
        {
            SetTimeout(_nTimeoutLong);
        }

        public void SetDefaultTimeout()
        {
            SetTimeout(_nTimeoutDefault);
        }
              

        public string SendCallRemote(string pstrX3PGM, ArrayList plstX3Values, out ArrayList plstBackVars)
        {

            // The output list starts as a copy of the inputs, so on any failure it holds the input
            // values, and positions not returned by the program keep them.
            plstBackVars = new ArrayList(plstX3Values.ToArray());

            if (!IsServerConnected())
            {
                string result = Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    ConfigContext.MODULETRACE.Warning($"AdxClient client connect failed :\n{toString()}\n{result}");
                    return result;
                }
            }


            // Built with the program name and the protocol number reported by the connected
            // client.
            _args = new CLornetroSpgmArgs(_traceur, null, pstrX3PGM, _adxClient.getRemoteProtocolNum());

        foreach (object anItem in plstX3Values)
            {
                // Only string and int values get a parameter definition; values of any other type
                // are skipped and not sent.
                if (anItem is string)
                {
                    _args.addOneParamDef(1, 1, 250, 122);
                    _args.addOneParamValue(122, (string)anItem);
                }
                else if (anItem is int)
                {
                    _args.addOneParamDef(1, 1, 250, 46);
                    _args.addOneParamValue(46, ((int)anItem).ToString());
                }
            }

            // The call is synchronous and bounded by the reply timeout set in the config.
            CLornetroReply adxReply = _adxClient.sendActionCallRemote(_args);


            if (!adxReply.isOk())
            {
                string lstrReplMess = "";
                int nbMessages = adxReply.getNbMessages();
                // Once the accumulated text contains the marker phrase, every later message is
                // skipped.
                for (int i = 0; i < nbMessages; ++i)
                    // this "if" is to avoid this trap, in fr standard 1.35 of TGCLJUA 
                    // java.util.MissingResourceException: Can't find resource for bundle org.eclipse.ui.internal.WorkbenchMessages, key TraversalStrategy.CertainControl Nov 08, 2018 9:41:26 AM evtarix.x3.shared.x3clients.comm.util.CCommApplRep traceImplError SEVERE: ImplError! Can't find resource for bundle org.eclipse.ui.internal.WorkbenchMessages, key TraversalStrategy.CertainControl
                    if (lstrReplMess.IndexOf(" in the not loaded resource ") == -1)
                        lstrReplMess += (adxReply.getCleanMess(i) + Config.LocalPlatformBr);


                // Collected messages come first, followed by the communication error text from the
                // base class.
                return lstrReplMess + GetCommReplyMessageError(adxReply);
            }

            CLornetroSpgmResult spgmResult = adxReply.getLornetroSpgmResult();

            // A null result is treated like a program error and reported with the error prefix so
            // callers can test it with StartsWith.
            if (spgmResult == null)
            {
                ConfigContext.MODULETRACE.Error("Fatal error : Cannot get results from X3 supervisor.  adxReply.getLornetroSpgmResult() returned NULL. ");
                ConfigContext.MODULETRACE.Error("Please check logs on supervisor to get more information. ");
                ConfigContext.MODULETRACE.Error("PGM error : " + adxReply.toStringDescrFull());
                return CommCST.CST_ERR_MESSAGE_PREFIX + "PGM_ERROR";
            }


            if (spgmResult.hasErr())
            {
                ConfigContext.MODULETRACE.Error("PGM error : " + adxReply.toStringDescrFull());
                ConfigContext.MODULETRACE.Error("PGM error : " + spgmResult.toStringDescr());
                return CommCST.CST_ERR_MESSAGE_PREFIX + "PGM_ERROR";

            }


            // Only returned parameters are copied; with none, the output list stays equal to the
            // inputs.
            if (spgmResult.hasReturnedParams())
            {
                for (int i = 0; i < spgmResult.getNbParams(); i++)
                {
                    CStructParam param = (CStructParam)spgmResult.getTblParam().get(i);
                    // The parameter number is used directly as the list index, so a returned
                    // parameter overwrites the input at that position.
                    plstBackVars[param.getParamNum()] = param.getValue();
                }
            }

            return AdxServer.CST_RESPONSE_OK;
        }


        #region commandes utilitaires

        /// <summary> Gets the string representation of this object. </summary>
        /// <returns> A string that represents this object.</returns>
        public override string toString()
        {
            return
                $"AdxClient[@hostname='{GetHostName()}'][@port='{GetPort()}'][@user='{GetUser()}'][@pwd='***'][@x3folder='{GetX3Folder()}'][@x3user='{GetX3User()}'][@x3pwd='***'][@x3lang='{GetX3Lang()}'][@ctx='{ConfigContext.CONFIGNAME}'] - {GetHashCode()}";
        }



        #endregion

        #region comm

        public override string Connect()
        {
            try
            {
                if (!IsServerConnected())
                {
                    // A fresh reply object is passed in and replaced by the one the client
                    // returns, which holds the connect status and messages.
                    _adxConnectReply = new CLornetroReply(_traceur, 1, 1);
                    _adxConnectReply = _adxClient.connect(_adxContext, _adxConnectReply);
                    if (!_adxConnectReply.isOk())
                    {
                        string lstrReplMess = string.Empty;
                        int nbMessages = _adxConnectReply.getNbMessages();
                        for (int i = 0; i < nbMessages; ++i)
                            // this "if" is to avoid this trap, in fr standard 1.35 of TGCLJUA 
                            // java.util.MissingResourceException: Can't find resource for bundle org.eclipse.ui.internal.WorkbenchMessages, key TraversalStrategy.CertainControl Nov 08, 2018 9:41:26 AM evtarix.x3.shared.x3clients.comm.util.CCommApplRep traceImplError SEVERE: ImplError! Can't find resource for bundle org.eclipse.ui.internal.WorkbenchMessages, key TraversalStrategy.CertainControl
                            if (lstrReplMess.IndexOf(" in the not loaded resource ") == -1)
                                lstrReplMess += _adxConnectReply.getCleanMess(i) + Config.LocalPlatformBr;

                        // On failure the communication error comes first, then the collected
                        // messages, each followed by CRLF.
                        return GetCommReplyMessageError(_adxConnectReply) + "\r\n" + lstrReplMess + "\r\n";
                    }
                    if (Config.GDEBUG)
                    {
                        var st = new System.Diagnostics.StackTrace();
                        Config.GLOBALTRACE.Debug("adxcli open - " + toString());
                        for (var i = 0; i < st.FrameCount; i++)
                        {
                            Config.GLOBALTRACE.Debug(st.GetFrame(i).GetMethod().Name);
                        }
                    }
                }

                return AdxServer.CST_RESPONSE_OK;
            }
            catch (Exception e)
            {
                // In silent mode exceptions are only traced at debug level; the exception message
                // is returned either way instead of the OK constant.
                if (SilentMode)
                {
                    ConfigContext.MODULETRACE.Debug(e);
                }
                else
                {
                    ConfigContext.MODULETRACE.Error(e);

                }
                return e.Message;
            }
        }

        public override string Disconnect()
        {
            if (IsServerConnected())
            {
                // Disconnect is attempted only when connected; a failed reply is turned into the
                // base class error text.
                CCommReply adxDisconnectReply = _adxClient.deconnect();
                if (!adxDisconnectReply.isOk())
                {
                    return GetCommReplyMessageError(adxDisconnectReply);
                }
            }

            return AdxServer.CST_RESPONSE_OK;
        }


        public override bool IsServerConnected()
        {
            // Depends only on the current protocol client, so after SetTimeout or Init it reports
            // false until Connect runs.
            return _adxClient.isServerConnected();
        }

        /// <summary> Reload. </summary>
        ///
        /// <returns> true if it succeeds, false if it fails. </returns>
        public override bool Reload()
        {
            ConfigContext.MODULETRACE.Debug($"Reload launched {toString()}");
            // Only the base initialization is repeated; the protocol client and its context stay
            // as they were.
            base.Init(ConfigContext);

            return true;
        }

        #endregion comm
    }
}
