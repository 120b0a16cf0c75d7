/*
 * Queries a remote server for named variables through a client library, caches each answer and
 * works out the server platform when it connects. Init builds the client configuration from the
 * connection settings held by the base server and replaces any earlier client. AskWhat is the
 * single entry point. It answers the install directory from memory, then tries a static cache
 * shared by all instances, and otherwise connects on demand and asks the server. Connect itself
 * calls AskWhat for the install directory and two architecture variables, so it raises the
 * connected flag first to stop AskWhat from connecting again. Failures come back as strings rather
 * than exceptions.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.client.adxwhat;
using System.Collections.Generic;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{

    /// <summary>
    /// Cette classe propose des méthodes d'accès à Adxwhat pour récuperer des variables dimensionnels Lornetro ( Aperçu dans Xtrem Admin )
    /// Utilisation d'un cache
    /// </summary>
    public class AdxdWhat : AdxServer, IAdxdWhat, IDisposable
    {
        /// <summary>
        /// Cache des appels pour accélerer les connexions successives.
        /// </summary>
        private static Dictionary<string, string> _lstWhatAskCache = new Dictionary<string, string>();
        
        /// <summary>
        /// Built by Init from the inherited connection settings and passed to the client
        /// constructor.
        /// </summary>
        protected CAdxwhatConfig _adxdWhatConfig;
        protected CAdxwhatClient _adxdWhatClient;
        private readonly string __strTracesChannel = "ADXDWHAT";
        protected override string _strTracesChannel => __strTracesChannel;
        /// <summary>
        /// Raised by Connect before its own queries and left raised only when they succeed;
        /// Disconnect lowers it when connected.
        /// </summary>
        protected bool _adxdWhatConnected;
        /// <summary>
        /// Install directory learned by Connect; it stays empty until a connection succeeds, and
        /// AskWhat uses it to answer that variable without a server call.
        /// </summary>
        public string AdxDir { get; private set; } = "";

        /// <summary>
        /// Initialisation avec une configuration typée.
        /// </summary>
        /// <param name="pConfig"></param>
        protected void Init(Config pConfig)
        {
            // The base settings must be loaded first, because every getter used below reads them.
            base.Init(pConfig);
            
            ConfigContext = pConfig;
            
            _adxdWhatConfig = new CAdxwhatConfig(_traceur);
            _adxdWhatConfig.setTraceOn(TraceState ? "on":"off");
            _adxdWhatConfig.setTraceLevel(Convert.ToString(_nTracesLevel));
            _adxdWhatConfig.setTraceName(_strTracesChannel);
            _adxdWhatConfig.setHost(GetHostName());
            _adxdWhatConfig.setPort(GetPort());
            _adxdWhatConfig.setOsUser(GetUser());
            _adxdWhatConfig.setOsPass(GetPwd());
            _adxdWhatConfig.setKerberosMode(GetKerberosMode());
            // The sequence timeout and the reply timeout both use the short timeout value.
            _adxdWhatConfig.setTimeOutSequence(_nTimeoutShort);
            _adxdWhatConfig.setTimeOutReply(_nTimeoutShort);
            
            // Ends any client left over from an earlier initialization before it is replaced.
            if(_adxdWhatClient != null)
                _adxdWhatClient.end();
            
            _adxdWhatClient = new CAdxwhatClient(_traceur, _adxdWhatConfig);
        }

        /// <summary>
        /// AdxdWhat constructeur
        /// </summary>
        /// <param name="pstrHostName"></param>
        /// <param name="pstrPort"></param>
        /// <param name="pstrUser"></param>
        /// <param name="pstrPwd"></param>
        /// <param name="pConfig"></param>
        public AdxdWhat(string pstrHostName, string pstrPort, string pstrUser, string pstrPwd, Config pConfig) : base(pstrHostName, pstrPort, pstrUser, pstrPwd, pConfig)
        {
            Init(pConfig);
        }

        /// <summary>
        /// Demande à Adxwhat une variable dimensionnée
        /// </summary>
        /// <param name="pstrVar"></param>
        /// <returns></returns>
        public string AskWhat(string pstrVar)
        {
            // A null name throws here, before it can reach the cache key built below.
            if (pstrVar == null)
                throw new ArgumentNullException();

            //Cache
            if (Config.GDEBUG)
                ConfigContext.MODULETRACE.Debug("AskWhat for " + pstrVar + " - " + toString());
            
            // Once Connect has stored a non-empty directory, this variable skips both the cache
            // and the server.
            if (pstrVar == CommCST.CST_ADXDIR && !string.IsNullOrEmpty(AdxDir))
            {
                return AdxDir;
            }

            // The key ties each answer to the configuration name, host, port, user, password and
            // variable, so instances sharing the static cache only reuse answers made with the
            // same settings; changing just the password gives a separate entry.
            string mapkey = ConfigContext.CONFIGNAME + "_" + GetHostName() + "_" + GetPort() + "_" + GetUser() + "_" + GetPwd() + "_" + pstrVar;
            
            // The cache is read only while connected. Otherwise the flow falls through to Connect,
            // which re-enters this method with the flag raised.
            if (IsServerConnected() && _lstWhatAskCache.ContainsKey(mapkey))
                return _lstWhatAskCache[mapkey];
            
            if (!IsServerConnected())
            {
                string connectResp = Connect();
                // A failed connection returns the connection response in place of a value, so
                // callers must tell values apart from error strings.
                if (connectResp != CST_RESPONSE_OK)
                    return connectResp;
            }

            try
            {
                // Shows the target on the network monitor and adds a Kerberos tag when the helper
                // says this user needs it.
                ServerProvider.Console.NetMonitor.ShowMonitor($"{GetHostName()} ({GetPort()}) - {GetUser()}  " +
                                                              (SolutionHelper.NeedKerberosMode(GetUser(), ConfigContext) ? "Kerberos" : String.Empty));
                var strVar = pstrVar;
                var pCommReply = _adxdWhatClient.askAdxWhat(strVar);

                // Only successful replies are cached; any other reply is turned into an error
                // message by the base class and is not stored.
                if (pCommReply.isOk())
                {
                    string value = pCommReply.getStrValue();
                    // cache the WHAT value for this session
                    ConfigContext.MODULETRACE.Debug("AskWhat for \"" + pstrVar + "\" = \"" + value + "\" - " + toString());
                    // Adds the entry or overwrites it, so a later answer replaces an older one
                    // under the same key.
                    if (!_lstWhatAskCache.ContainsKey(mapkey))
                    {
                        _lstWhatAskCache.Add(mapkey, value);
                    }
                    else
                    {
                        _lstWhatAskCache[mapkey] = value;
                    }
                    return value;
                }
                else
                    return GetCommReplyMessageError(pCommReply);
            }
            catch (Exception e)
            {
                ConfigContext.MODULETRACE.Error("AdxdWhat invoke error ! " + toString());
                ConfigContext.MODULETRACE.Error(e);
                // Any exception from the monitor or the client is logged and reported as the
                // generic communication failure string.
                return CommCST.ERR_COMM_FAILURE;
            }
        }

        public override bool Reload()
        {
            if (Config.GDEBUG)
                ConfigContext.MODULETRACE.Debug("Reload launched " + toString());
            
            // Reruns only the base initialization with the stored context; the client, its
            // configuration, the cache and the connected flag are left as they are.
            base.Init(ConfigContext);

            return true;
        }

        public override string Connect()
        {
            if (!IsServerConnected())
            {
                // Raised before the queries so that AskWhat takes its cached path and does not
                // call Connect again, which would recurse.
                _adxdWhatConnected = true;
                
                string sResponse = AskWhat(BeldeLix.Console.Comm.CommCST.CST_ADXDIR);

                string arch32 = null;
                // The architecture variables are asked only when the directory query did not fail.
                if (sResponse != null && !sResponse.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                {
                    arch32 = AskWhat(ConfigCST.CST_WIN32_PROC_ARCH);
                }

                string arch64 = null;
                if (sResponse != null && !sResponse.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                {
                    arch64 = AskWhat(ConfigCST.CST_WIN32_PROCWOW6432_ARCH);
                }

                // Lowered again so that a failure below leaves the instance disconnected.
                _adxdWhatConnected = false;
  
                // AdxDir keeps the reply only when it is not an error, and AskWhat only short-circuits
                // on it for a non-empty value.
                AdxDir = (sResponse != null && !sResponse.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX)) ? sResponse : "";
                // Platform rule: a directory starting with "/" gives UNIX. Otherwise, a first
                // architecture equal to the x86 constant gives WIN64 when the second is non-empty
                // and WIN32 when it is empty, and any other first architecture gives WIN64. For
                // example, "D:\X3" with an x86 first value and an empty second gives WIN32.
                if (sResponse != null && !sResponse.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                {
                    // Server platform
                    if(sResponse.StartsWith("/"))
                    {
                        //UNIX
                        Platform = ConfigCST.CST_UNIX;
                    }
                    else if(arch32 == ConfigCST.CST_WIN32_X86)
                    {
                        if (!string.IsNullOrEmpty(arch64))
                        {
                            //WINDOWS, PROCESSOR 64bits
                            Platform = ConfigCST.CST_WIN64;
                        }
                        else
                        {
                            //WINDOWS, PROCESSOR 32bits
                            Platform = ConfigCST.CST_WIN32;
                        }
                    }
                    else
                    {
                        //WINDOWS, PROCESSOR : 64bits
                        Platform = ConfigCST.CST_WIN64;
                    }
   
                    _adxdWhatConnected = true;
                    return CST_RESPONSE_OK;
                }
                else
                {
                    ConfigContext.MODULETRACE.Debug("AdxdWhat connect failed ! - " + sResponse + " - " + toString());
                    // A null reply carries no error text, so it maps to a fixed platform-not-found
                    // code.
                    return sResponse ?? "ERR_PLATFORM_NOT_FOUND";
                }

            }
            // When already connected, nothing is asked again.
            return CST_RESPONSE_OK;
        }

        public override bool IsServerConnected()
        {
            return _adxdWhatConnected;
        }

        /// <summary>
        /// Ends the client and calls the base disconnect in both branches; only a connected
        /// instance logs the session end and has its flag lowered.
        /// </summary>
        public override string Disconnect()
        {
            if (IsServerConnected())
            {
                ConfigContext.MODULETRACE.Debug("AdxdWhat session ended ! - " + toString());

                _adxdWhatClient.end();
                _adxdWhatConnected = false;
                return base.Disconnect();
            }
            else
            {
                if (Config.GDEBUG)
                    Config.GLOBALTRACE.Debug("adxdwhat not open ?");

                _adxdWhatClient.end();
                return base.Disconnect();
            }
        }

        public override string toString()
        {
            // The password shows as a mask when set and blank when not; the hash code tells apart
            // instances that share the same settings.
            return string.Format("AdxdWhat[@hostname='{0}'][@port='{1}'][@user='{2}'][@pwd='{3}'][Kerberos={4}][@ctx='{5}'] - {6}",
                GetHostName(), GetPort(), GetUser(), string.IsNullOrEmpty(GetPwd()) ? "" : "****", GetKerberosMode(), ConfigContext.CONFIGNAME, GetHashCode());
        }
    }
}
