/*
 * Provides the shared base for clients of the Lornetro servers, covering settings, tracing,
 * error-reply decoding, password encryption and the connect and close cycle. Each constructor
 * calls Init, which reads each setting from the instance configuration, then from the global one,
 * then from a built-in default, and opens a trace channel. Subclasses override Connect, Disconnect
 * and IsServerConnected. Platform, Close and Dispose go through those overrides, so reading
 * Platform can open a connection and disposing closes it. GetCommReplyMessageError turns a failed
 * reply into a prefixed error code, and the static helpers encrypt and decrypt passwords.
 */
using System;
using System.Diagnostics;
using com.lornetro.tracecli;
using com.lornetro.util.encoder;
using com.lornetro.x3.comm.util;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>
    /// Classe générique d'accès aux serveurs Lornetro de base.
    /// </summary>
    public class AdxServer : Server, IAdxServer
    {
        /// <summary>
        /// Connect and Disconnect return this on success, and callers compare replies to it by
        /// value; any other string is treated as an error text.
        /// </summary>
        public static readonly string CST_RESPONSE_OK = "OK";
        public static readonly string CST_RESPONSE_NOK = "NOK";

        public static readonly string ENCODING_UTF_8 = "UTF-8";
        public static readonly string ENCODING_ISO_8859_1 = "ISO-8859-1";

        /// <summary>
        /// Init builds this tracer and Disconnect closes and destroys its channels; _iTracer is the
        /// channel Init opens on it.
        /// </summary>
        protected CTraceCli _traceur;
        protected ITracer _iTracer;
        
        private readonly string __strTracesChannel = "ADXSERVER";
        /// <summary>
        /// A derived class's field initializers run before the base constructor, so an override
        /// that returns a field is already set when the constructor's Init reads it.
        /// </summary>
        protected virtual string _strTracesChannel => __strTracesChannel;

        protected string _strProtocol;
        /// <summary>
        /// The short and default timeouts fall back to the same default constant; only the long
        /// timeout has its own default.
        /// </summary>
        protected int _nTimeoutShort;
        protected int _nTimeoutLong;
        protected int _nTimeoutDefault;

        protected string _strTracesHost;
        protected int _nTracesPort;
        protected int _nTracesLevel;
        
        /// <summary>
        /// This is set by Init from the configuration and decides whether the tracer built in Init
        /// is switched on.
        /// </summary>
        public bool TraceState { get; protected set; }
        
        /// <summary>
        /// Settings in the instance configuration take priority over the global configuration,
        /// which takes priority over the built-in defaults.
        /// </summary>
        protected virtual void Init(Config config)
        {
            // This is assigned first because every GetParameter helper below reads ConfigContext
            // to decide which configuration holds a key.
            ConfigContext = config;
            Config globalConfig = Config.GetConfig();
 
            // A key present with an empty value yields the empty string here, whereas the integer
            // reader keeps its default for an empty value.
            _strProtocol = GetParameterStringValue(globalConfig, ConfigCST.CST_MODULE_COMM_PROTOCOL_KEY, CommCST.CST_DEFAULT_COMM_PROTOCOL);

            _nTimeoutShort = GetParameterValue(globalConfig, ConfigCST.CST_MODULE_COMM_TIMEOUT_SHORT_KEY, CommCST.CST_DEFAULT_COMM_TIMEOUT);
            _nTimeoutLong = GetParameterValue(globalConfig, ConfigCST.CST_MODULE_COMM_TIMEOUT_LONG_KEY, CommCST.CST_DEFAULT_COMM_LONG_TIMEOUT);
            _nTimeoutDefault = GetParameterValue(globalConfig, ConfigCST.CST_MODULE_COMM_TIMEOUT_DEFAULT_KEY, CommCST.CST_DEFAULT_COMM_TIMEOUT);
            
            _strTracesHost = GetParameterStringValue(globalConfig, ConfigCST.CST_MODULE_COMM_TRACES_HOST_KEY, CommCST.CST_DEFAULT_COMM_TRACES_HOST);  
            _nTracesPort = GetParameterValue(globalConfig, ConfigCST.CST_MODULE_COMM_TRACES_PORT_KEY, CommCST.CST_DEFAULT_COMM_TRACES_PORT);
            _nTracesLevel = GetParameterValue(globalConfig, ConfigCST.CST_MODULE_COMM_TRACES_LEVEL_KEY, CommCST.CST_DEFAULT_COMM_TRACES_LEVEL);
            TraceState = GetParameterBoolean(globalConfig, ConfigCST.CST_MODULE_COMM_TRACES_STATE_KEY, CommCST.CST_DEFAULT_COMM_TRACES_STATES);
            // The tracer is built here, so it is replaced each time Init runs.
            _traceur = new CTraceCli(config.CONFIGNAME, TraceState, _strTracesHost, _nTracesPort);
            // The channel name comes from the virtual property, so a subclass gets its own channel
            // on the same tracer.
            _iTracer = _traceur.newChanel(_strTracesChannel, _nTracesLevel);
        }

        /// <summary>
        /// This picks the instance configuration if it holds the key and the global one otherwise,
        /// and the chosen one is then parsed. For example, an instance without the key and a global
        /// value of "ON" give true.
        /// </summary>
        private bool GetParameterBoolean(Config gConfig, string ConfigCST_PARAM_NAME, bool commCstParamDefaultValue)
        {
            return GetParameterBooleanInConfig(ConfigContext.ContainsKey(ConfigContext.GetModuleParameter(ConfigCST_PARAM_NAME))
                ? ConfigContext
                : gConfig,
                ConfigCST_PARAM_NAME,
                commCstParamDefaultValue);
        }
        private bool GetParameterBooleanInConfig(Config config, string ConfigCST_PARAM_NAME, bool commCstParamDefaultValue)
        {
            bool value = commCstParamDefaultValue;
            // The key is built by the chosen configuration's own GetModuleParameter, so each
            // configuration maps the parameter name itself.
            if (config.ContainsKey(config.GetModuleParameter(ConfigCST_PARAM_NAME)))
            {
                string state = config.GetValue(config.GetModuleParameter(ConfigCST_PARAM_NAME));
                // Accepts on/true and off/false in any case; any other text is logged and the
                // default is kept.
                if (String.Compare(state, "on", true) == 0 || String.Compare(state, "true", true) == 0)
                {
                    value = true;
                }
                else if(String.Compare(state, "off", true) == 0 || String.Compare(state, "false", true) == 0)
                {
                    value = false;
                }
                else 
                {
                    // The error is always written to the instance configuration's module trace,
                    // even when the bad value came from the global configuration.
                    ConfigContext.MODULETRACE.Error("Wrong parameter value '" + state + "' format for parameter " + ConfigContext.GetModuleParameter(ConfigCST_PARAM_NAME));
                }
            }
            return value;
        }

        /// <summary>
        /// This looks up the key in the same order as the other readers, but inline. Any stored
        /// text, including an empty one, replaces the default.
        /// </summary>
        private string GetParameterStringValue(Config gConfig, string ConfigCST_PARAM_NAME, string commCstParamDefaultValue)
        {
            string value = commCstParamDefaultValue;
            if (ConfigContext.ContainsKey(ConfigContext.GetModuleParameter(ConfigCST_PARAM_NAME)))
            {
                value = ConfigContext.GetValue(ConfigContext.GetModuleParameter(ConfigCST_PARAM_NAME));
            }
            else if (gConfig.ContainsKey(gConfig.GetModuleParameter(ConfigCST_PARAM_NAME)))
            {
                value = gConfig.GetValue(gConfig.GetModuleParameter(ConfigCST_PARAM_NAME));
            }
            return value;
        }

        /// <summary>
        /// This follows the same selection as GetParameterBoolean: the instance configuration if it
        /// has the key, otherwise the global one.
        /// </summary>
        private int GetParameterValue(Config gConfig, string ConfigCstParamName, int commCstParamDefaultValue)
        {
            return GetParameterValueInConfig(ConfigContext.ContainsKey(ConfigContext.GetModuleParameter(ConfigCstParamName))
                            ? ConfigContext
                            : gConfig,
                ConfigCstParamName,
                commCstParamDefaultValue);
        }

        private int GetParameterValueInConfig(Config config, string ConfigCstParamName, int CommCstParamDefaultValue)
        {
            var value = CommCstParamDefaultValue;

            if (config.ContainsKey(config.GetModuleParameter(ConfigCstParamName)))
            {
                try
                {
                    var val = config.GetValue(config.GetModuleParameter(ConfigCstParamName));
                    // An empty value keeps the default; a non-numeric one is logged and also keeps
                    // the default.
                    if (!string.IsNullOrEmpty(val))
                    {
                        // int.Parse accepts surrounding spaces, so " 30 " gives 30. Text such as
                        // "30s", or a number outside the int range, throws, and the catch keeps
                        // the default.
                        value = int.Parse(val);
                    }
                }
                catch(Exception e)
                {
                    // The message reads the value from the instance configuration even when the
                    // failing value came from the global one.
                    ConfigContext.MODULETRACE.Error($"Wrong parameter value '{ConfigContext.GetValue(ConfigContext.GetModuleParameter(ConfigCstParamName))}' format for parameter '{ConfigContext.GetModuleParameter(ConfigCstParamName)}'. Use default value: '{CommCstParamDefaultValue}'");
                    // The exception itself is logged after the message, and nothing is rethrown,
                    // so a bad setting never stops construction.
                    ConfigContext.MODULETRACE.Error(e);
                }
            }
            return value;
        }

        /// <summary>
        /// Construit un proxy server direct sur le domaine par défaut.
        /// </summary>
        public AdxServer(string pstrHostName, string pstrPort, Config pConfig) :
            base(pstrHostName, pstrPort, pConfig)
        {
            // Init runs after the base constructor has stored host, port and configuration.
            // Because it is virtual, a subclass override runs here before that subclass's own
            // constructor body.
            Init(pConfig);
        }

        public AdxServer(string pstrHostName, string pstrPort, string pstrUser, Config pConfig) :
            base(pstrHostName, pstrPort, pstrUser, pConfig)
        {
            // Kerberos mode is decided from the user and configuration before Init; the other
            // constructors leave it as the base sets it.
            SetKerberosMode(SolutionHelper.NeedKerberosMode(pstrUser, pConfig));
            Init(pConfig);
        }

        public AdxServer(string pstrHostName, string pstrPort, string pstrUser, string pstrPwd, Config pConfig) :
            base(pstrHostName, pstrPort, pstrUser, pstrPwd, pConfig)
        {
            Init(pConfig);
        }

        /// <summary>
        /// Every string this returns starts with CST_ERR_MESSAGE_PREFIX, which lets callers tell an
        /// error from a value by that prefix alone. A null reply throws.
        /// </summary>
        protected virtual string GetCommReplyMessageError(CCommReply pCommReply)
        {
            if (pCommReply == null)
                throw new ArgumentNullException();

            // The full reply description goes to the debug trace before it is reduced to a short
            // code.
            ConfigContext.MODULETRACE.Debug(pCommReply.toStringDescr());

            // A non-blank reason string wins over the message list; a blank one gives UNKNOW.
            if (pCommReply.getWhyString() != null)
            {
                if (pCommReply.getWhyString().Trim() != "")
                    return CommCST.CST_ERR_MESSAGE_PREFIX + pCommReply.getWhyString();
                else
                    return CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW";
            }

            // This list is only read when the reply carries no reason string at all.
            var nbMessage = pCommReply.getMessages().getNbMessages();
            string message = null;
            // With several messages the one at index 1 is used, otherwise the first.
            if (nbMessage > 1)
            {
                message = pCommReply.getMessages().getMess(1).Trim();
            }
            else
            {
                message = pCommReply.getMessages().getFirstMessage().getMess().Trim();
            }
            
            // For a message split by pipes, the second field is the error type; for CANT_OPEN the
            // key before "=" in the third field picks a suffix, e.g. "x|CANT_OPEN|unknown=h" gives
            // the prefix plus CANT_OPEN_SERVER.
            if (message.IndexOf("|") > -1)
            {
                string[] typeMsg = message.Split('|');
                // The type comparison is case-sensitive after trimming, while the switch below
                // compares the upper-cased key.
                if (typeMsg[1].Trim() == "CANT_OPEN")
                {
                    switch (typeMsg[2].Split('=')[0].Trim().ToUpper())
                    {
                        case "UNKNOWN":
                            return CommCST.CST_ERR_MESSAGE_PREFIX + typeMsg[1].Trim() + "_SERVER";
                        // For example, "x|CANT_OPEN|Can't open socket=h" gives the prefix plus
                        // CANT_OPEN_SOCKET.
                        case "CAN'T OPEN SOCKET":
                            return CommCST.CST_ERR_MESSAGE_PREFIX + typeMsg[1].Trim() + "_SOCKET";
                        default:
                            return CommCST.CST_ERR_MESSAGE_PREFIX + typeMsg[1].Trim();
                    }
                } 
                else
                {
                    // Any other type gives the prefix plus that field, e.g. "x|TIMEOUT|y" gives
                    // the prefix plus TIMEOUT.
                    return CommCST.CST_ERR_MESSAGE_PREFIX + typeMsg[1].Trim();
                }
             }
             else
             {
                    // A message without a pipe is returned whole, already trimmed.
                    return CommCST.CST_ERR_MESSAGE_PREFIX + message;
             }
        }

        public override void SetPwd(string userPassword)
        {
            // The password is always stored encrypted; CryptPasswd leaves a value already starting
            // with CRYPT: unchanged.
            base.SetPwd(CryptPasswd(userPassword));
        }

        /// <summary>
        /// This and DecryptEncryptorWebServer hand their three arguments straight to the library
        /// encryptor and add no logic of their own.
        /// </summary>
        public static string CryptEncryptorWebServer(string hostname, string user, string password)
        {
            return evtarix.x3.crypto.Encryptor.encrypt(hostname, user, password);
        }

        public static string DecryptEncryptorWebServer(string hostname, string user, string ecryptedPassword)
        {
            return evtarix.x3.crypto.Encryptor.decrypt(hostname, user, ecryptedPassword);
        }

        public static string CryptPasswd(string pstrPassword)
        {
            // Null is returned as null, and the prefix check stops a password from being encrypted
            // twice.
            string strEncPassword = pstrPassword;
            if(pstrPassword != null)
            {
                if (!pstrPassword.StartsWith("CRYPT:"))
                {
                    strEncPassword = CCrypton.X3CryptPrefixedString(pstrPassword);
                }
            }
            return strEncPassword;
        }

        /// <summary>
        /// This mirrors CryptPasswd's prefix check, so plain-text passwords pass through untouched
        /// and null stays null.
        /// </summary>
        public static string DecryptPasswd(string pstrPassword)
        {
            // Only values carrying the CRYPT: prefix are decrypted; others are returned unchanged.
            string strDecryptPassword = pstrPassword;
            if(pstrPassword != null)
            {
                if (pstrPassword.StartsWith("CRYPT:"))
                {
                    strDecryptPassword = CCrypton.X3DecryptPrefixedString(pstrPassword);
                }
            }

            return strDecryptPassword;
        }

        /// <summary>
        /// Overridden :  Should helps Editor about current platform in order to choose according shell, scripts extensions
        /// </summary>
        public override string Platform
        {
            get
            {
                // Reading the platform may connect first; on failure the error text is returned in
                // place of a platform name.
                if (!IsServerConnected())
                {
                    var strResponse = Connect();
                    // The comparison is by string value, so only the exact OK text counts as
                    // success.
                    if (strResponse != CST_RESPONSE_OK)
                    {
                        ConfigContext.MODULETRACE.Warning("Client connect failed :\n" + toString() + "\n" + strResponse);
                        return strResponse;
                    }
                }
                // Once connected, the stored platform is returned; a subclass's Connect is what
                // sets it.
                return base.Platform;
            }
            set
            {
                // The setter only stores the value, and subclasses call it after probing the
                // server.
                base.Platform = value;
            }
        }

        /// <summary>
        /// The base Connect opens nothing and always returns OK; connecting clients override it.
        /// </summary>
        public virtual string Connect()
        {
            // In debug mode the whole call stack is traced to show who opened the connection.
            if (Config.GDEBUG)
            {
                StackTrace stackTrace = new StackTrace();
                Config.GLOBALTRACE.Debug("adxserver open - " + toString());
                for (int i = 0; i < stackTrace.FrameCount; i++)
                {
                    Config.GLOBALTRACE.Debug(stackTrace.GetFrame(i).GetMethod().Name);
                }
            }

            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Init creates a fresh tracer and channel, so a Reload after Disconnect gives the instance
        /// working trace channels again.
        /// </summary>
        public virtual string Disconnect()
        {
            // Closes and destroys every trace channel of this tracer.
            _traceur.closeAllChanels();
            _traceur.destroyAllChanels();

            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// A failed disconnect is only written to the debug trace; Close never throws because of
        /// it.
        /// </summary>
        public virtual void Close()
        {
            if (IsServerConnected())
            {
                var strResponse = Disconnect();
                if (strResponse != CST_RESPONSE_OK)
                    ConfigContext.MODULETRACE.Debug("Client disconnect failed :" + Config.LocalPlatformBr + toString() + Config.LocalPlatformBr + strResponse);

                if (Config.GDEBUG)
                {
                    Config.GLOBALTRACE.Debug("Adxserver close - " + toString());
                }
            }
        }

        /// <summary>
        /// With the base always reporting true, Platform never connects and Close always calls
        /// Disconnect unless a subclass overrides this.
        /// </summary>
        public virtual bool IsServerConnected()
        {
            return true;
        }

        /// <summary>
        /// This re-reads every setting through Init, which also replaces the tracer, and it always
        /// reports success.
        /// </summary>
        public virtual bool Reload()
        {
            ConfigContext.MODULETRACE.Debug("Reload launched " + toString());
            
            Init(ConfigContext);

            return true;
        }
        
        /// <summary>
        /// The base never reports a change, so callers relying on this get false unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool HasChanged()
        {
            return false;
        }

        public enum ScriptType
        {
            ShellCommand,
            ShellScriptName,
            PowerShellScriptName,
            PowerShellCommand,
            pwsh7ScriptName,
            pwsh7Command
        }
        
        /// <summary>
        /// Disposing goes through Close, so a connected instance is disconnected and its trace
        /// channels released.
        /// </summary>
        public virtual void Dispose()
        {
            Close();
        }
    }
}
