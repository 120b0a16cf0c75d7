/*
 * Holds connection settings for one remote host (hostname, port, user, password, platform and
 * Kerberos flag) and normalizes hostnames through a process-wide cache shared by every instance.
 * The constructors chain: the configuration is stored first, then the hostname and port are
 * checked and set, then the user, Kerberos mode and password as each overload requires.
 * SetHostName keeps a name that already looks fully qualified and otherwise resolves it through
 * GetFullHostName, which reads and fills the static table seeded by ResetCache. Path separator and
 * line break are computed lazily from the stored platform and cached on first read.
 */
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;

namespace BeldeLix.Console.Comm.Client
{

    // ******************************************************************************************
    ///<summary>
    /// Base server object class belongs to a generic ADX Admin Server CONSOLE
    /// </summary>
    // ******************************************************************************************
	public class Server : IServer
	{
        #region [ Attributs ]

		/// <summary>
		/// Maps a lowercased host name or address to its resolved name; being static, it is shared
		/// by all Server objects, and ResetCache wipes it for all of them.
		/// </summary>
		private static Hashtable _tblServerName;
		private string _strHostname;
		private string _strPort;
		private string _strUser;
		private string _strPwd;
		private string _strPlatForm;
		private bool _kerberosMode;
		private string _PfSeparator;
		private string _PfBreakRow;
        #endregion 

        #region [ Constructors ]

        // ******************************************************************************************
        ///<summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> hostname server.</param>
        /// <param name="port">port to connect the server host.</param>
        /// <param name="config">context configurtion</param>
        /// <exception cref="System.ArgumentNullException">If some parameters are null.</exception>
        // ******************************************************************************************
        public Server(string pstrHostName, string pstrPort, Config pConfig) 
        {
            if (string.IsNullOrEmpty(pstrHostName)) throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(pstrPort)) throw new ArgumentNullException("port");
            if (null == pConfig) throw new ArgumentNullException("pConfig");
            // ConfigContext must be set before SetHostName, since hostname resolution passes it to
            // GetFullHostName, which throws on a null configuration.
            ConfigContext = pConfig;
            SetHostName(pstrHostName);
            SetPort(pstrPort);
            if(Config.GDEBUG) pConfig.MODULETRACE.Debug("Created " + this.toString());
        }

        // ******************************************************************************************
        ///<summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> hostname server.</param>
        /// <param name="port">port to connect the server host.</param>
        /// <param name="config">context configuration</param>
        /// <param name="pstrUser">Windows user</param>
        /// <exception cref="System.ArgumentNullException">If some parameters are null.</exception>
        // ******************************************************************************************
        public Server(string pstrHostName, string pstrPort, string pstrUser, Config pConfig)
            : this(pstrHostName, pstrPort, pConfig)
		{
			// The Kerberos flag is computed here once from this user and the configuration; a
			// later SetUser call does not recompute it.
			SetUser(pstrUser);	
			// Kerberos mode
			SetKerberosMode(SolutionHelper.NeedKerberosMode(pstrUser, pConfig));

		}

        // ******************************************************************************************
        ///<summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> hostname server.</param>
        /// <param name="port">port to connect the server host.</param>
        /// <param name="adxPassword">Administrator server user password.</param>
        /// <param name="config">Context Configuration</param>
        /// <param name="user">adx administrator user.</param>
        /// <exception cref="System.ArgumentNullException">If some parameters are null.</exception>
        // ******************************************************************************************
        public Server(string pstrHostName, string adxPort, string adxUser, string adxPassword, Config pConfig)
			: this(pstrHostName, adxPort, adxUser, pConfig)
		{
			SetPwd(adxPassword);
		}

		#endregion

		#region [ Public methods ]

        public bool SilentMode { get; set; }
        public Config ConfigContext { get; protected set; }

        public virtual void SetHostName(string hostname)
        {
            // A name failing IsValidDomainName is resolved via the cache and DNS; for example
            // "srv01" goes to GetFullHostName, while "Srv01.Example.com" is stored as given, case
            // included.
            if (string.IsNullOrEmpty(hostname))
                throw new ArgumentNullException("hostname");
            if(!IsValidDomainName(hostname))
                _strHostname = GetFullHostName(hostname, ConfigContext);
            else
                _strHostname = hostname;
        }

        public static bool IsValidDomainName(string domainName)
        {
            // Define el patrón para identificar un nombre de dominio válido
            string pattern = @"^[a-zA-Z0-9]+([-.][a-zA-Z0-9]+)*\.[a-zA-Z]{2,}(\.[a-zA-Z]{2,})?$";

            // Comprueba si el nombre de dominio coincide con el patrón
            return Regex.IsMatch(domainName, pattern);
        }

        public virtual string GetHostName() 
		{
			return _strHostname;
		}

		public virtual string Platform
		{
			set 
			{
				this._strPlatForm = value;
			}
			get
			{
				// An unset platform defaults to CST_WIN64, and the default is stored so later
				// reads return it until the setter replaces it.
				if(_strPlatForm == null) _strPlatForm = ConfigCST.CST_WIN64;
				return this._strPlatForm; 

			}
		}

        public virtual string PfSeparator
        {
            get
            {
                // Reads the field, not the Platform getter, so before a platform is set the
                // Windows separator is chosen; the result is cached and later Platform changes
                // leave it unchanged.
                if (_PfSeparator == null)
                    _PfSeparator = this._strPlatForm == ConfigCST.CST_UNIX ? ConfigCST.CST_UNIX_SEP: ConfigCST.CST_WIN32_SEP;
                return _PfSeparator;
            }
            protected set
            {
                _PfSeparator = value;
            }
        }

        public virtual string PfBreakRow
        {
            get
            {
                // Same rule as PfSeparator: anything but CST_UNIX, an unset platform included,
                // yields "\r\n", cached after the first read.
                if (_PfBreakRow == null)
                    _PfBreakRow = this._strPlatForm == ConfigCST.CST_UNIX ? "\n" : "\r\n";
                return _PfBreakRow;
            }
            protected set
            {
                _PfBreakRow = value;
            }
        }

        public virtual void SetPort(string port) 
		{
			// The port stays a string; only null or empty is rejected, with no numeric check.
			if(string.IsNullOrEmpty(port)) throw new ArgumentNullException("port");
			_strPort = port;
		}

		public virtual string GetPort() 
		{
			return _strPort;
		}

		public virtual void SetUser(string username) 
		{
            _strUser = username;
		}

		public virtual string GetUser() 
		{
            return _strUser;
		}

		public virtual string GetExecutionUser() 
		{
			return GetUser();
		}

		public bool GetKerberosMode()
		{
			return this._kerberosMode;
		}

		public bool SetKerberosMode(bool kerberosMode)
		{
			this._kerberosMode = kerberosMode;
			return this._kerberosMode;
		}
		public virtual void SetPwd(string userPassword)
		{
			// The trace runs before the new value is stored, and toString masks any non-empty
			// password.
			if (Config.GDEBUG) ConfigContext.MODULETRACE.Debug(this.toString() + " : Settings new Password");
			_strPwd = userPassword;
		}

		public string GetPwd()
		{
			return _strPwd;
		}

		public virtual string toString()
		{
			// A non-empty password prints as eight asterisks and an empty one as nothing; the hash
			// code tells instances apart in traces.
			return string.Format("Server[@hostname='{0}'][@port='{1}'][@user='{2}'][@pwd='{3}'][KerberosMode={4}][@ctx='{5}'] - {6}", _strHostname, _strPort, _strUser, string.IsNullOrEmpty(_strPwd) ? string.Empty : "********", this.GetKerberosMode(), ConfigContext.CONFIGNAME, this.GetHashCode());
		}
		
		#endregion

		#region [ Static (Utility) methods ]

        /// <summary>
        /// Trims, lowercases and cuts at a comma found after position zero, so " SRV01,1433 "
        /// becomes "srv01"; cached names return at once, IP literals are cached as themselves, and
        /// other names go to DNS.
        /// </summary>
        public static string GetFullHostName(string pstrHostname, Config pConfig)
        {
            if (string.IsNullOrEmpty(pstrHostname)) throw new ArgumentNullException("hostname");
            if (null == pConfig) throw new ArgumentNullException("pConfig");
            var lstrHostname = pstrHostname.Trim().ToLower();
			if (lstrHostname.IndexOf(",") > 0)
				 lstrHostname = lstrHostname.Substring(0, lstrHostname.IndexOf(","));
            if (_tblServerName.ContainsKey(lstrHostname))
                return (string)_tblServerName[lstrHostname];

            IPAddress tmpIP;
            if(IPAddress.TryParse(lstrHostname, out tmpIP))
            {
                _tblServerName.Add(lstrHostname, lstrHostname);
                return lstrHostname;
            }
            
            
            DateTime startTime = DateTime.Now;
            string tmpServerName = lstrHostname;
            try
            {
                // On a DNS failure the catch leaves tmpServerName as the normalized input, so an
                // unresolvable name is still cached and mapped to itself.
                tmpServerName = Dns.GetHostEntry(lstrHostname).HostName.ToLower();
                DateTime endTime = DateTime.Now;
                TimeSpan elapsedTime = endTime.Subtract(startTime);
                pConfig.MODULETRACE.Debug("Hostname " + pstrHostname + " parsed to " + tmpServerName + " in " + elapsedTime.ToString());
            }
            catch
            {
                DateTime endTime = DateTime.Now;
                TimeSpan elapsedTime = endTime.Subtract(startTime);
                pConfig.MODULETRACE.Debug("Could not parse or resolve Hostname " + pstrHostname + ", time elapsed " + elapsedTime.ToString());
            }
            
            // The requested key is known to be absent from the check above; the resolved name is
            // added only if new, so both keys hit the cache later.
            _tblServerName.Add(lstrHostname, tmpServerName);
            if (!_tblServerName.ContainsKey(tmpServerName))
                _tblServerName.Add(tmpServerName, tmpServerName);
            return tmpServerName;
        }

        public virtual void ResetCaches() { }

        /// <summary>
        /// Reseeding the three loopback names means they never trigger a DNS lookup after a reset.
        /// </summary>
        public static void ResetCache()
        {
            _tblServerName.Clear();
            _tblServerName.Add("localhost", "localhost");
            _tblServerName.Add("localhost.localdomain", "localhost.localdomain");
            _tblServerName.Add("127.0.0.1", "127.0.0.1");
        }

        /// <summary>
        /// Never uses DNS or the cache: loopback names give "localhost", and otherwise the text
        /// before the first dot is lowercased, so "Srv01.Example.com" gives "srv01".
        /// </summary>
        public static string GetShortHostName(string pstrHostname, Config pConfig)
        {
            if (string.IsNullOrEmpty(pstrHostname)) throw new ArgumentNullException("hostname");
            if (null == pConfig) throw new ArgumentNullException("pConfig");
            if (0 == string.Compare(pstrHostname, "localhost", true) || 0 == string.Compare(pstrHostname, "localhost.localdomain", true))
                return "localhost";
            try
            {
                IPAddress.Parse(pstrHostname);
                return pstrHostname;
            }
            catch { }
            // Remove full domain
            if (pstrHostname.IndexOf(".") > -1)
                return pstrHostname.Substring(0, pstrHostname.IndexOf(".")).ToLower();
            return pstrHostname.ToLower();
        }
		#endregion
		

        /// <summary>
        /// Runs before any static member is used, so the table exists with its loopback seeds
        /// before the first GetFullHostName call.
        /// </summary>
        static Server() 
		{
			_tblServerName = new Hashtable();
			ResetCache();
		}
    }
}
