/*
 * Remote admin client that adds nothing to LocalAdxServer: its constructor passes host, user,
 * password and configuration unchanged to the base.
 */
using System;
using System.Windows.Forms;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
	class RemotePSAdxAdmin : LocalAdxServer
	{
		public RemotePSAdxAdmin(string hostname, string user, string pwd, Config config) : base(hostname, user, pwd, config)
		{
		}
	}
}
