/*
 * Stands in for a remote server by reaching the local machine's file system directly. The platform
 * and path separator come from the running operating system, not from a server reply. Connecting
 * succeeds at once without opening anything. The admin home directory is looked up on each read:
 * from a bootstrap file on UNIX or from the 64-bit registry view on Windows, with a fallback under
 * the application data folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    public class LocalFSServer : Server, IFSServer
    {
        private readonly string adxAdminDirectory;

        /// <summary>
        /// Passes a fixed port to the base; nothing in this class opens a connection on it.
        /// </summary>
        public LocalFSServer(string hostname, string user, Config config) : base(hostname, "1895", config)
        {
            SetHostName(hostname);
            SetUser(user);
            Init();
        }

        private void Init()
        {
            var platformId = (int)Environment.OSVersion.Platform;

            // Value 128 is handled as Unix along with PlatformID.Unix, and every other platform is
            // taken as Windows.
            if (platformId == (int)PlatformID.Unix || platformId == 128)
            {
                Platform = ConfigCST.CST_UNIX;
                PfSeparator = ConfigCST.CST_UNIX_SEP;
            }
            else
            {
                Platform = ConfigCST.CST_WIN32;
                IsWOW6432 = true;
                PfSeparator = ConfigCST.CST_WIN32_SEP;
            }
            IsWOW6432 = false;
        }

        public bool Is64Bits
        {
            // Reports the operating system's bitness, not the bitness of the current process.
            get { return Environment.Is64BitOperatingSystem; }
        }

        public bool IsWOW6432 { get; private set; }
        
        public string AdxAdminHomeDir
        {
            get
            {
                // The lookup below runs whenever this starting value is empty, and its result is
                // not stored, so each read repeats the file or registry access.
                var hangerAdxAdminHomeDir = adxAdminDirectory;
                if (string.IsNullOrEmpty(hangerAdxAdminHomeDir))
                {
                    if (Config.LocalPlatform == "UNIX")
                    {
                        const string defaultAdxAdmAdxAdminBootstrapFilepath = "/sage/adxadm";
                        // The first line of the bootstrap file names the directory; a missing file
                        // or an empty first line falls through to the default below.
                        if (File.Exists(defaultAdxAdmAdxAdminBootstrapFilepath))
                        {
                            using (var reader = File.OpenText(defaultAdxAdmAdxAdminBootstrapFilepath))
                            {
                                hangerAdxAdminHomeDir = reader.ReadLine();
                            }
                        }
                        if (string.IsNullOrEmpty(hangerAdxAdminHomeDir))
                        {
                            // Uses the environment variable named by the configured constant when
                            // it is set, else the user's application data folder, joined with two
                            // fixed subfolders.
                            hangerAdxAdminHomeDir = Path.Combine(Environment.GetEnvironmentVariable(ConfigCST.CST_WIN32_APPDATA) ?? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", "Console");
                        }
                    }
                    else
                    {
                        // Opening the 64-bit view explicitly makes a 32-bit process read the same
                        // machine key as a 64-bit one, instead of the redirected copy.
                        var view = RegistryKey.OpenBaseKey(
                            RegistryHive.LocalMachine,
                            RegistryView.Registry64);

                        RegistryKey localPlatformRegistry = view.OpenSubKey("SOFTWARE\\Lornetro\\X3RUNTIME\\ADXADMIN");
                        if (localPlatformRegistry != null)
                        {
                            // A missing key or value leaves the directory empty, which triggers
                            // the fallback below.
                            hangerAdxAdminHomeDir = localPlatformRegistry.GetValue("ADXDIR")?.ToString();
                        }
                        if (string.IsNullOrEmpty(hangerAdxAdminHomeDir))
                        {
                            hangerAdxAdminHomeDir = Path.Combine(Environment.GetEnvironmentVariable(ConfigCST.CST_WIN32_APPDATA), "Sage", "Console");
                        }
                    }
                }
                return hangerAdxAdminHomeDir;
            }
        }

        public string AdxDirTmp
        {
            get
            {
                // Under the admin home directory, UNIX uses a "tmp" subfolder and other platforms
                // use "temp".
                return Path.Combine(AdxAdminHomeDir, Config.LocalPlatform == ConfigCST.CST_UNIX ? "tmp" : "temp");
            }
        }

        public void Close()
        {
            // do nothing
        }

        public string Connect()
        {
            // Always reports success, consistent with IsServerConnected always returning true.
            return AdxServer.CST_RESPONSE_OK;
        }

        public virtual void Dispose()
        {
            // do nothing
        }

        public bool HasChanged()
        {
            throw new NotImplementedException();
        }

        public bool IsServerConnected()
        {
            return true;
        }

        public bool Reload()
        {
            throw new NotImplementedException();
        }
        
        public override string GetExecutionUser()
        {
            // Returns the account running this process, not the user stored on the server.
            return Environment.UserName;
        }
    }
}
