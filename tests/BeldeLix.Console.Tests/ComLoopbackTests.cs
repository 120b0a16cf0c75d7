using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lornetro.trace;
using com.lornetro.tracecli;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>
    /// The com library's own client and server talking over loopback.
    /// </summary>
    public class ComLoopbackTests
    {
        public ComLoopbackTests()
        {
            Harness.Init();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The screen the trace server shows its channels' lines on.</summary>
        private class Viewer : ITraceViewer
        {
            public readonly List<string> Lines = new List<string>();

            public void addLineColor(string str, int i1, int i2)
            {
                lock (Lines)
                {
                    Lines.Add(str);
                }
            }

            public void setTextColor(string str, int i) => addLineColor(str, i, 0);
            public bool getViewObj() => true;
            public bool getViewLevel() => true;
            public bool getViewName() => true;
            public bool getViewDelta() => false;
            public int getFilterLevel() => 9;
            public bool isOpen() => true;
            public bool getViewLocalTrace() => false;
            public void clearText() { }
            public bool getMemoTrame() => false;

            public bool WaitFor(string text, int millis)
            {
                var watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < millis)
                {
                    lock (Lines)
                    {
                        if (Lines.Exists(l => l.Contains(text)))
                        {
                            return true;
                        }
                    }
                    Thread.Sleep(50);
                }
                return false;
            }
        }

        private class Host : ITraceSrvHost
        {
            public void stopService() { }
            public void listenOpenMergerFile(CTraceMergerFile ctmf, bool b) { }
        }

        [Fact]
        public void TraceClientLineReachesTraceServerChannel()
        {
            int port = FreePort();
            var viewer = new Viewer();
            var server = new CTraceSrvMain(CTracerNull.getInstance(), new Host(), "LoopbackTraceServer", viewer, null,
                "<?xml version=\"1.0\"?><TS:TRACESERVER xmlns:TS=\"urn:trace\"></TS:TRACESERVER>");
            Assert.True(server.open(port));
            var client = new CTraceCli("LoopbackClient", true, "127.0.0.1", port);
            try
            {
                CTraceCliChanel chanel = client.newChanel("LOOP", 9);
                Assert.True(client.hasConnOpened());
                Assert.True(chanel.isOpened());
                chanel.trace(this, 1, "hello over loopback");

                Assert.True(viewer.WaitFor("hello over loopback", 10000), string.Join("\n", viewer.Lines));
                string line = viewer.Lines.Find(l => l.Contains("hello over loopback"));
                // Level 1 and the channel name, as the server's view merger heads each line.
                Assert.Contains("|1|LOOP  >", line);
            }
            finally
            {
                client.destroyAllChanels();
                server.end();
            }
        }
    }
}
