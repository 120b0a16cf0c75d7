using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>
    /// The stand-in of the runtime's listener (bin/adxd.exe), reached through the console's own AdxClient.
    /// </summary>
    public class RuntimeListenerTests
    {
        public RuntimeListenerTests()
        {
            Harness.Init();
        }

        [Fact]
        public void AdxClientSessionReachesListenerUpToProtocolDefinitions()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var output = new StringBuilder();
            var listening = new ManualResetEventSlim();
            var start = new ProcessStartInfo("mono", "adxd.exe -s SOL1 " + port)
            {
                WorkingDirectory = Harness.Bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var adxd = Process.Start(start))
            {
                adxd.OutputDataReceived += (sender, e) =>
                {
                    lock (output)
                    {
                        output.AppendLine(e.Data);
                    }
                    if (e.Data != null && e.Data.Contains("listening on port " + port))
                    {
                        listening.Set();
                    }
                };
                adxd.BeginOutputReadLine();
                try
                {
                    Assert.True(listening.Wait(30000), output.ToString());
                    var client = new AdxClient("SOL1", "admin", "", "ENG", "127.0.0.1", port.ToString(), "user", "", Config.GetConfig("solution"));
                    client.SetTimeout(3000);
                    string reply = client.Connect();

                    // The listener's session read the launch and the 17 initial parameters the client sent...
                    lock (output)
                    {
                        Assert.Contains("ServerKind=[SRV_LORNETRO]", output.ToString());
                        Assert.Contains("Name=[DOSSIER] value=[SOL1]", output.ToString());
                        Assert.Contains("Name=[LOCALRUNTIMESTARTED]", output.ToString());
                    }
                    // ...then its first node needs the protocol definitions (defs2.prop.*), which are not
                    // in the repo, so the client gives up waiting for the end of the start sequence.
                    Assert.Contains("LORNETRO_START", reply);
                }
                finally
                {
                    adxd.Kill();
                }
            }
        }
    }
}
