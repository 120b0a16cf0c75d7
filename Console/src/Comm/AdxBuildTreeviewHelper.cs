/*
 * Lists the drives and folder content of a path on a remote server by running a PowerShell script
 * through an admin connection and parsing its JSON output. Each uncached call opens and disposes
 * its own client. The script is uploaded to the server's temp directory once per host, port and
 * script path for the life of the process, then run with the path as -Source. Parsed results are
 * kept in the shared default MemoryCache for five minutes under the server name plus path, so
 * repeated calls for the same path skip the connection.
 */
using Newtonsoft.Json;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace BeldeLix.Console.Comm
{
    public class AdxBuildTreeviewHelper
    {
        private IAdxSolution _solution;
        private Config _cfgConfig;
        private IAdxComponent _selectedRuntime;
        public AdxBuildTreeviewHelper(IAdxSolution solution, IAdxComponent selectedRuntime, Config cfgConfig)
        {
            _solution = solution;
            _cfgConfig = cfgConfig;
            _selectedRuntime = selectedRuntime;
        }

        /// <summary>
        /// Static, so a target recorded after a successful run stays recorded for the life of the
        /// process; the upload is skipped only for those targets.
        /// </summary>
        private static readonly HashSet<string> LoadedTargets = new HashSet<string>();
        private static readonly int MinutesAferExpiration = 5;
        private static MemoryCache _cache = MemoryCache.Default;
        /// <summary>
        /// The cache key is the server name directly followed by the path: server "srv1" and path
        /// "C:\Data" give "srv1C:\Data". The selected runtime's server name is used in preference
        /// to the solution's.
        /// </summary>
        private string GetKey(string fullpath)
        {
            if (_selectedRuntime is null)
                return _solution.Server + fullpath;
            return _selectedRuntime.ServerName + fullpath;
        }

        public JsonDrivesTreeview.Root ReadRemoteDrives(string fullPath)
        {
            // Is it in the cache ?
            if (_cache.Get(GetKey(fullPath)) is JsonDrivesTreeview.Root res)
                return res;

            var server = ServerProvider.GetServer(_selectedRuntime != null ? _selectedRuntime.ServerName : _solution?.Server, _cfgConfig);
            using (var adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(),
                                                    server.GetUser(), server.GetPwd(), _cfgConfig))
            {
                // A failed connect returns null, the same answer as a failed upload, run or parse.
                string result = adxAdmAdxInstall.Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                    return null;

                string tmpScript = "_adxBuildTreeview";
                var tmpPsScript = adxAdmAdxInstall.AdxSadfsqCli.AdxDirTmp + adxAdmAdxInstall.PfSeparator + tmpScript + ".ps1";

                // Get script in resources and upload it
                string loadKey = server.GetHostName() + ":" + server.GetPort() + ":" + tmpPsScript;
                bool loaded;
                // The check and the later Add each take the lock separately, so two concurrent
                // first calls may both upload before either records the key.
                lock (LoadedTargets) loaded = LoadedTargets.Contains(loadKey);
                if (!loaded)
                {

                    string buildPsScriptContent = ParseHelper.ReadResource(typeof(CommCST), 
                                "BeldeLix.Console.Comm." + tmpScript + ".ps1");

                    result = adxAdmAdxInstall.AdxSadfsqCli.PutFile(tmpPsScript, buildPsScriptContent);
                    if (result != AdxServer.CST_RESPONSE_OK)
                        return null;

                }

                SolutionHelper solutionHelper = new SolutionHelper(
                    _solution, null, _cfgConfig
                );
                string sLogFile;
                // Execute script to find out drive list.
                if (solutionHelper.RuntimeSuperiorOrEqualsToR095() 
                      || solutionHelper.IsLinuxRuntimePlatform())
                {
                    result = adxAdmAdxInstall.AdxSadfsqCli.RunPsCoreScriptFile(tmpPsScript,
                        "-Source '" + fullPath?.Replace("'", "''") + "'",
                        out sLogFile, out _);
                }
                else
                {
                    // Backticks are escaped first so the backticks added for $ and " are not
                    // doubled; C:\a$b becomes "C:\a`$b".
                    result = adxAdmAdxInstall.AdxSadfsqCli.RunPsScriptFile(tmpPsScript,
                        "-Source \"" + fullPath?.Replace("`", "``").Replace("$", "`$").Replace("\"", "`\"") + "\"",
                        out sLogFile, out _);
                }
                if (result != AdxServer.CST_RESPONSE_OK)
                    return null;
                // The key is recorded only after a successful run, so a failed run makes the next
                // call upload the script again.
                lock (LoadedTargets) LoadedTargets.Add(loadKey);

                // Read json in the logfile
                JsonDrivesTreeview.Root jsonReturn = null;
                try
                {
                    // The script's output arrives in sLogFile and is parsed as a Root. A parse
                    // exception is swallowed, and null is returned.
                    jsonReturn = JsonConvert.DeserializeObject<JsonDrivesTreeview.Root>(sLogFile);

                    if (jsonReturn != null)
                    {
                        // Only non-null results are cached. MemoryCache.Add keeps an existing
                        // entry if another call stored this key first.
                        _cache.Add(
                            GetKey(fullPath),
                            jsonReturn,
                            new CacheItemPolicy()
                            {
                                AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration)
                            }
                        );
                    }
                }
                catch (Exception) { }

                return jsonReturn;
            }
        }
    }

    /// <summary>
    /// Mirrors the JSON the script prints: Root carries the requested source, showFiles as text,
    /// the log file, the drive list and the folder's content entries.
    /// </summary>
    public class JsonDrivesTreeview
    {
        public class Drive
        {
            public string name { get; set; }
            public string root { get; set; }
            public string description { get; set; }
        }
        public class Content
        {
            public string name { get; set; }
            public string fullname { get; set; }
            public string parent { get; set; }
            public string attributes { get; set; }
        }
        public class Root
        {
            public string source { get; set; }
            public string showFiles { get; set; }
            public string logFile { get; set; }
            public List<Drive> drives { get; set; }
            public List<Content> content { get; set; }
        }
    }
}
