/*
 * A local file-system server that also stores the password, so it can serve where a remote server
 * with credentials is expected.
 */
using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    public class LocalAdxServer : LocalFSServer, IAdxServer
    {
        public LocalAdxServer(string hostname, string user, string pwd, Config config) : base(hostname, user, config)
        {
            SetPwd(pwd);
        }
    }
}
