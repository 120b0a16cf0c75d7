/*
 * Creates the connection objects for a host. It returns local file-system variants when local mode
 * is on and the host names this machine, and remote variants otherwise. Every factory passes only
 * the host name to UseLocal. The local admin and file variants receive no port.
 */
using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    public static class ClientBuilder
    {
        /// <summary>
        /// Determines the local flag. e.g. without using Adxwebservice / adxd proxies, directly use local files system access
        /// </summary>
        /// <param name="hostname">Short or dns hostname</param>
        /// <returns></returns>
        private static bool UseLocal(string hostname)
        {
            // With local mode off, every host counts as remote, including this machine.
            if (!Config.LocalMode)
            {
                return false;
            }
            // COMPUTERNAME takes priority over the runtime machine name. A match needs equality or
            // a dot right after the shorter name, so host "srv10" does not match machine "srv1".
            var machineName = Environment.GetEnvironmentVariable("COMPUTERNAME");
            if (string.IsNullOrEmpty(machineName))
            {
                machineName = Environment.MachineName;
            }
            // Prefix matching in both directions, up to a dot, lets a short name match a fully
            // qualified one, e.g. "srv1" and "srv1.corp.local".
            return machineName.Equals(hostname, StringComparison.InvariantCultureIgnoreCase)
                   || machineName.StartsWith(hostname + ".", StringComparison.InvariantCultureIgnoreCase)
                   || hostname.StartsWith(machineName + ".", StringComparison.InvariantCultureIgnoreCase);
        }
        
        /// <summary>
        /// The port is dropped on the local path, since the local admin constructor takes none.
        /// </summary>
        public static IAdxAdmin NewAdxAdmin(string hostname, string pstrPort, string user, string pstrPwd, Config pConfig)
        {
            if(UseLocal(hostname))
            {
                return new LocalAdxAdmin(hostname, user, pstrPwd, pConfig);
            }
            return new AdxAdmin(hostname, pstrPort, user, pstrPwd, pConfig);
        }
        
        /// <summary>
        /// Applies the same choice as above, reading host, user and password from an existing
        /// server object.
        /// </summary>
        public static IAdxAdmin NewAdxAdmin(IServer server, Config pConfig)
        {
            if(UseLocal(server.GetHostName()))
            {
                return new LocalAdxAdmin(server.GetHostName(), server.GetUser(), server.GetPwd(), pConfig);
            }
            return new AdxAdmin(server, pConfig);
        }
        
        /// <summary>
        /// Applies the same local-or-remote rule to file-system access objects.
        /// </summary>
        public static ISadFsq NewSadfsq(string host, string port, string user, string pwd, Config cfgConfig)
        {
            if(UseLocal(host))
            {
                return new LocalSadFsq(host, user, pwd, cfgConfig);
            }
            return new SadFsq(host, port, user, pwd, cfgConfig);
        }
        
        public static ISadFsq NewSadfsq(IServer server, Config config)
        {
            if(UseLocal(server.GetHostName()))
            {
                return new LocalSadFsq(server.GetHostName(), server.GetUser(), server.GetPwd(), config);
            }
            return new SadFsq(server, config);
        }
        
        /// <summary>
        /// Unlike the other local variants, the local variable-query client still receives the
        /// port.
        /// </summary>
        public static IAdxdWhat NewAdxdWhat(string hostName, string port, string user, string pwd, Config config)
        {
            if (UseLocal(hostName))
            {
                return new LocalAdxdWhat(hostName, port, user, pwd, config);
            }
            return new AdxdWhat(hostName, port, user, pwd, config);
        }
    }
}
