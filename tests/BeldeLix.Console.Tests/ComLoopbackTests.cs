using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using com.lornetro.trace;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.client.adxwhat;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server;
using com.lornetro.x3.comm.util;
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
            int port = Harness.FreePort();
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

                // The address id gives the address and the open id the open flag.
                var conn = (CTraceCliConn)client.getConnsList().get(0);
                string[] infos = conn.getInfos(new[] { CTraceCliConn.INFO_ADDRESS, CTraceCliConn.INFO_OPEN });
                Assert.Contains("127.0.0.1", infos[0]);
                Assert.Equal("true", infos[1]);
            }
            finally
            {
                client.destroyAllChanels();
                server.end();
            }
        }

        [Fact]
        public void ReplyPropertiesSegmentReadFromStreamLeavesItsBytesForTheSegment()
        {
            byte[] bytes = new CSegmentReplyProperties(CTracerNull.getInstance(), false, "ID", "value").getStream();
            var input = new java.io.BufferedInputStream(new java.io.ByteArrayInputStream(bytes));
            CSegment segment = new CSegmentReplyPropertiesFactory(CTracerNull.getInstance()).newSegment(false, 0, input, 0);

            // Sized to the whole reply, with every byte still in the stream for the segment to read.
            Assert.Equal(bytes.Length, segment.getStreamLength());
            Assert.Equal(bytes.Length, input.available());
        }

        [Fact]
        public void DecimalBelowOneKeepsItsFractionInItsText()
        {
            var resu = new CStructResu(CTracerNull.getInstance());
            resu.setValueWithObject(new java.math.BigDecimal("0.5"));
            Assert.Equal("0.5", resu.getValue());
        }

        [Fact]
        public void UtilTextsKeepTheirCharactersAndTags()
        {
            // Characters with codes above 9999 and a four-digit escape followed by a digit read back as written.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".properties");
            var file = new com.lornetro.util.CXFileProperties(path);
            file.writeAll("k=\u4e2d\u6587 \u0141" + "5");
            Assert.Equal("k=\u4e2d\u6587 \u0141" + "5", new com.lornetro.util.CXFileProperties(path).readAll());
            System.IO.File.Delete(path);

            // A bold run followed by a plain run closes the bold tag before the plain text.
            var bold = new javax.swing.text.SimpleAttributeSet();
            javax.swing.text.StyleConstants.setBold(bold, true);
            var doc = new javax.swing.text.DefaultStyledDocument();
            doc.insertString(0, "bold", bold);
            doc.insertString(4, "plain", null);
            Assert.Contains("<b>bold</b>", new com.lornetro.util.rtf.CRtf2HtmConverter.CRtf2HtmEditorKit().toHtml(doc, true, 0));

            // Removing a key that was never put returns null; a key put twice is written once, and not at all once removed.
            var attributs = new com.lornetro.util.xml.CXmlAttributs();
            attributs.put("a", "1");
            Assert.Null(attributs.remove("b"));
            Assert.Equal("a=\"1\" ", attributs.toXml());
            attributs.put("a", "2");
            Assert.Equal("a=\"2\" ", attributs.toXml());
            attributs.remove("a");
            Assert.Equal("", attributs.toXml());

            // A comment written without a space after its opener stays a comment inside its element.
            var root = new com.lornetro.util.xml.CLDomParser().parse("<a><!--note--><b/></a>").getDocumentElement();
            Assert.Equal("note", root.getChildNodes().item(1).getNodeValue());
        }

        /// <summary>An object with one getter at an explicit position and one placed by its index in the method list.</summary>
        [evtarix.x3.xml.ann.IXMLElementAttribute("root", "")]
        private class PositionedGetters
        {
            [evtarix.x3.xml.ann.IXMLElementAttribute("a", ""), evtarix.x3.xml.ann.IXMLPositionAttribute(1)]
            public string getA() => "1";

            [evtarix.x3.xml.ann.IXMLElementAttribute("b", "")]
            public string getB() => "2";
        }

        [Fact]
        public void XmlSerialiserKeepsAGetterWhoseIndexIsAnotherGettersPosition()
        {
            var root = (org.w3c.dom.Element)new com.lornetro.util.xml.serialiser.CXSerialiserXmlBasic().serialize(new PositionedGetters());
            Assert.Equal(2, root.getChildNodes().getLength());
        }

        /// <summary>A tracer that keeps the lines the server traces.</summary>
        private class Recorder : CTracerConsole
        {
            public readonly List<string> Lines = new List<string>();

            public override void trace(object aObj, int aLevel, string aS)
            {
                lock (Lines)
                {
                    Lines.Add(aS);
                }
            }
        }

        [Fact]
        public void AdxwhatClientLaunchReachesAdxWhatServiceOfAdxdServer()
        {
            int port = Harness.FreePort();
            var recorder = new Recorder();
            var runtime = new CX3Runtime(recorder, port);
            runtime.launchServices();
            try
            {
                var config = new CAdxwhatConfig();
                config.setHost("127.0.0.1");
                config.setPort(port);
                config.setOsUser("loopuser");
                config.setOsPass("looppass");
                config.setSecuredConnectionMode(CCommConfig.SECURITY_MODE.SSL);
                config.setTimeOutSequence(3000);
                config.setTimeOutReply(1000);
                CCommReply reply = new CAdxwhatClient(config).askAdxWhat("DBTYP");

                // The daemon read the client's launch segment and handed the socket to the info service.
                var watch = Stopwatch.StartNew();
                while (runtime.getAdxWhatService().getNbLaunchedSessions() == 0 && watch.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(20);
                }
                Assert.Equal(1, runtime.getAdxWhatService().getNbLaunchedSessions());
                Assert.Equal(0, runtime.getLornetroService().getNbLaunchedSessions());
                string read;
                lock (recorder.Lines)
                {
                    read = recorder.Lines.Find(l => l.Contains("READ  Segment"));
                }
                Assert.NotNull(read);
                Assert.Contains("ServerKind=[SRV_WHAT] LaunchSecured=[true] UserLocalId=[loopuser] UserLocalPass=[****] UserRemoteId=[loopuser]", read);

                // The info service only counts the session and never answers the launch, so the client
                // gives up waiting for the server's process id.
                Assert.False(reply.isOk());
                Assert.Contains("ADXD_LAUNCH_SERVER", reply.getMessage());
            }
            finally
            {
                runtime.endServices();
            }
        }

        [Fact]
        public void AdxwhatClientFailsPromptlyWhenServerClosesTheSocket()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            var server = new Thread(() =>
            {
                // Takes the launch segment, then hangs up without answering.
                using (var socket = listener.AcceptSocket())
                {
                    socket.Receive(new byte[4096]);
                }
            });
            server.Start();
            try
            {
                var config = new CAdxwhatConfig();
                config.setHost("127.0.0.1");
                config.setPort(port);
                config.setOsUser("loopuser");
                config.setOsPass("looppass");
                config.setTimeOutSequence(40000);
                config.setTimeOutReply(30000);
                var watch = Stopwatch.StartNew();
                CCommReply reply = new CAdxwhatClient(config).askAdxWhat("DBTYP");

                // The read failure ends the wait for the launch reply at once, not at its timeout.
                Assert.False(reply.isOk());
                Assert.True(watch.ElapsedMilliseconds < 15000, watch.ElapsedMilliseconds + " ms: " + reply.getMessage());
            }
            finally
            {
                server.Join(5000);
                listener.Stop();
            }
        }
    }
}
