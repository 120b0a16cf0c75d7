using System.Collections;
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
            int port = Harness.FreePort();
            using (var adxd = Harness.StartAdxd(port))
            {
                try
                {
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
