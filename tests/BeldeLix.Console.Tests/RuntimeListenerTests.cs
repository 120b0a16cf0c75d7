using System.Collections;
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
        public void AdxClientConnectsToListenerAndProgramCallGetsItsAnswer()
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
                    client.SetTimeout(10000);
                    Assert.Equal(AdxServer.CST_RESPONSE_OK, client.Connect());

                    // The pool delete of the web services panel: the listener returns its message and status 2.
                    ArrayList back;
                    string reply = client.SendCallRemote("ADEFPOOLWS:SUPPOOLWS", new ArrayList { "SOL1", "SOL1", "WEB1", "POOL1", "", 0 }, out back);
                    Assert.Equal(AdxServer.CST_RESPONSE_OK, reply);
                    Assert.Equal("2", back[5]);
                    Assert.Equal("Pool POOL1 of folder SOL1 deleted on WEB1", back[4]);
                    client.Close();
                }
                finally
                {
                    adxd.Kill();
                }
            }
        }
    }
}
