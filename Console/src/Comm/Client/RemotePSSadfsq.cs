/*
 * Server client that adds no behaviour of its own; its constructor forwards the host name, port
 * and configuration unchanged to AdxServer.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Runtime.ConstrainedExecution;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
	class RemotePSSadfsq : AdxServer
	{
		public RemotePSSadfsq(string pstrHostName, string pstrPort, Config pConfig) : base(pstrHostName, pstrPort, pConfig)
		{
		}
	}
}
