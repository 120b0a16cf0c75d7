/*
 * Resolves directory and environment lookups on the local machine, acting as a server client that
 * needs no network link. The constructor runs the base setup, then the hiding Init, which fills
 * AdxDir from a file on Unix or from the registry elsewhere, with an application-data path as
 * fallback. AskWhat answers ADXDIR from that value and other names from the process environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

using com.lornetro.x3.comm.client.adxwhat;

using Microsoft.Win32;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    public class LocalAdxdWhat : AdxServer, IAdxdWhat
	{
        protected CAdxwhatConfig _adxdWhatConfig;
        protected CAdxwhatClient _adxdWhatClient;
        protected bool _adxdWhatConnected = false;

        /// <summary>
        /// Trace channel name returned by the overridden property, so this client's traces are
        /// grouped under their own channel.
        /// </summary>
        private readonly string __strTracesChannel = "ADXDWHAT";
        protected override string _strTracesChannel
        {
            get
            {
                return __strTracesChannel;
            }         
        }
        public string AdxDir { get; private set; } = "";
        /// <summary>
        /// Hides the base Init with new, so a call made through a base-typed reference runs only
        /// the base version and skips the directory lookup.
        /// </summary>
        protected new void Init(Config pConfig)
		{
			base.Init(pConfig);
			this.ConfigContext = pConfig;

			// 2-Init ADXDIR
			if (Config.LocalPlatform == "UNIX")
			{
				Platform = ConfigCST.CST_UNIX;
				// The first line of this file gives the directory. A missing or empty file falls
				// back to the APPDATA path, or to the user's application data folder when that
				// variable is unset.
				string solFilePath = "/sage/adxadm";
				if (File.Exists(solFilePath))
				{
					using (StreamReader sw = File.OpenText(solFilePath))
					{
						AdxDir = sw.ReadLine();
					}
				}
				if (string.IsNullOrEmpty(AdxDir))
				{
					AdxDir = Path.Combine(Environment.GetEnvironmentVariable(ConfigCST.CST_WIN32_APPDATA) ?? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", "Console");
				}
			}
			else
			{
				RegistryKey adxAdminKey = null;
				// The 64-bit registry view is forced so the key is found whatever the process
				// bitness; the hive handle is closed once the subkey is opened.
				using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				{
					adxAdminKey = hklm.OpenSubKey(@"SOFTWARE\Lornetro\X3RUNTIME\ADXADMIN");
				}
				if (adxAdminKey != null)
				{
					AdxDir = adxAdminKey.GetValue("ADXDIR")?.ToString();
				}
				if (string.IsNullOrEmpty(AdxDir))
				{
					AdxDir = Path.Combine(Environment.GetEnvironmentVariable(ConfigCST.CST_WIN32_APPDATA), "Sage", "Console");					
				}
			}
		}

		public LocalAdxdWhat(string pstrHostName, string pstrPort, string pstrUser, string pstrPwd, Config pConfig) 
			: base(pstrHostName, pstrPort, pstrUser, pstrPwd, pConfig)
		{			
            Init(pConfig);		
		}

		// Déclaration du cache
		private static Dictionary<string, string> _lstWhatAskCache = new Dictionary<string, string>();

		public string AskWhat(string varname)
		{
			if (varname == null)
			{
				throw new ArgumentNullException();
			}

			if (Config.GDEBUG) ConfigContext.MODULETRACE.Debug("AskWhat for " + varname + " - " + this.toString());
            // ADXDIR is answered from the resolved directory only when it is not empty; any other
            // name falls back to the process environment, which gives null for an unset variable.
            if (varname == CommCST.CST_ADXDIR && !string.IsNullOrEmpty(AdxDir))
                return AdxDir;

            return Environment.GetEnvironmentVariable(varname);
		}

        public override bool Reload()
        {
            if (Config.GDEBUG) ConfigContext.MODULETRACE.Debug("Reload launched " + this.toString());
            // Repeats only the base setup, so AdxDir keeps the value resolved at construction.
            base.Init(ConfigContext);
            return true;
        }

		public override string Connect()
		{
			// Connect, IsServerConnected and Disconnect always report success, since no connection
			// is ever opened.
			return "OK";
		}

		public override bool IsServerConnected()
		{
			return true;
		}

		public override string Disconnect()
		{                      			
			return "OK";
		}

        public override string toString()
        {
            // A set password is masked as four asterisks and an empty one stays empty; the hash
            // code tells apart instances with identical settings.
            return string.Format("AdxdWhat[@hostname='{0}'][@port='{1}'][@user='{2}'][@pwd='{3}'][Kerberos={4}][@ctx='{5}'] - {6}", GetHostName(), GetPort(), GetUser(), string.IsNullOrEmpty(GetPwd()) ? "" : "****", GetKerberosMode(), ConfigContext.CONFIGNAME, GetHashCode());
        }
    }
}
