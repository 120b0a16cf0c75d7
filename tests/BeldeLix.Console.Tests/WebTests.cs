/*
 * Drives the web server module of a console started through Harness, and runs LauncherWeb.exe as a
 * separate process. The console's private fields (_lstModules, _currentModuleResultPane) are read
 * by name, so each test loads a result pane through WebCtrl and then reads that field back to get
 * the pane just built. Outcomes are checked in the XML files kept under AdminHome/WEB1/x3webadmin,
 * one per get request, and in webs.xml. These files outlive a test, so tests that rewrite
 * getx3world.xml or webs.xml save the text first and write it back in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Webserver;
using BeldeLix.Console.Webserver.Configurators;
using BeldeLix.Console.Webserver.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class WebTests
    {
        public WebTests()
        {
            Harness.Init();
        }

        /// <summary>What the stand-in request tool keeps for WEB1 (one file per get request).</summary>
        private static string Web1Store(string getRequest)
        {
            // For example, poolgetstate reads AdminHome/WEB1/x3webadmin/poolgetstate.xml; a
            // missing file makes ReadAllText throw and fails the calling test.
            return File.ReadAllText(Path.Combine(Harness.AdminHome, "WEB1", "x3webadmin", getRequest + ".xml"));
        }

        private static string WriteFile(string name, string content)
        {
            // Each call gets its own GUID-named folder, so the two tests that both write
            // web-config.xml never overwrite each other's file.
            string folder = Path.Combine(Path.GetTempPath(), "web-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, content);
            return file;
        }

        [Fact]
        public void WebModuleShowsWeb1AndOpensItsPanelsAndConfigurator()
        {
            var console = Harness.StartConsole();
            try
            {
                // Single fails the test unless exactly one ModuleWebServer is among the loaded
                // modules.
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleWebServer>().Single();
                Assert.Equal("Web servers", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                // Single also requires the scope pane to list exactly one server; its Tag holds
                // the server's XmlDocument, which every later load call takes.
                var element = module.WebScopePane.Elements.Single();
                Assert.Contains("WEB1", element.ElementText);
                var server = (XmlDocument)element.Tag;

                // Configuration: the dictionary's parameters with the host's values.
                module.WebCtrl.LoadWebServerResultPane(server);
                // Each load call replaces the console's current pane, so the pane is read back
                // right after the call and its type asserted before use.
                var panel = Assert.IsType<WebServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var composant = panel.Controls.Find("adxComposant1", true).OfType<AdxComposant>().Single();
                Assert.Equal("8124", composant.GetValue("web.apache.port"));

                module.WebCtrl.LoadServicesResultPane(server);
                var services = Assert.IsType<WebServerServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // SubItems[1] is the second column of the first row, where the server name WEB1 is
                // expected.
                Assert.Equal("WEB1", services.Controls.Find("listView1", true).OfType<ListView>().Single().Items[0].SubItems[1].Text);

                module.WebCtrl.LoadFoldersResultPane(server);
                var folders = Assert.IsType<WebServerFoldersPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Equal("SOL1", folders.Controls.Find("listView1", true).OfType<ListView>().Single().Items[0].Text);

                module.WebCtrl.loadWebServicesResultPane(server);
                var webServices = Assert.IsType<WebServerWebServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The pool node is reached by taking the first child at each of four levels below
                // the root node.
                Assert.Contains("WSPOOL1", webServices.Controls.Find("treeView1", true).OfType<TreeView>().Single().Nodes[0].Nodes[0].Nodes[0].Nodes[0].Text);

                // Configuring sends the values to the host, records the HTTP port in adxinstalls.xml and
                // updates the published solution.
                var request = new XmlDocument();
                request.LoadXml("<x3webadmin><request id=\"setconfig\"><data><web.apache.port>8126</web.apache.port></data></request></x3webadmin>");
                var configurator = new WebConfigurator(server, "setconfig", request, null, module.WebCtrl, Config.GetConfig(module.ModuleName));
                configurator.LaunchConfigurator();
                // All three progress steps must report ok, and in this order.
                Assert.Equal(new[] { "ok", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
                // The port sent in the request, 8126, must then appear in the stored getconfig
                // answer.
                Assert.Contains("<web.apache.port>8126</web.apache.port>", Web1Store("getconfig"));
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void WebServicesPanelStartsLocksUnlocksAndStopsAPool()
        {
            var console = Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleWebServer>().Single();
                var server = (XmlDocument)module.WebScopePane.Elements.Single().Tag;
                // Each command sets the pool's state code in poolgetstate; the panel, loaded again,
                // shows it with its icon (2 started, 6 locked, 3 stopped).
                foreach (var (command, state, icon) in new[] { ("poolstart", "2", 2), ("poollock", "22", 6), ("poolunlock", "24", 2), ("poolstop", "4", 3) })
                {
                    module.WebCtrl.loadWebServicesResultPane(server);
                    var panel = Assert.IsType<WebServerWebServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                    // The command name is the assertion message, so a failing LaunchCmd reports
                    // which step failed.
                    Assert.True(panel.LaunchCmd(command, "WSPOOL1"), command);
                    // The match is on exact text, so the stored entry must be self-closing with no
                    // space before the slash.
                    Assert.Contains("<entries id=\"WSPOOL1\" state=\"" + state + "\"/>", Web1Store("poolgetstate"));
                    module.WebCtrl.loadWebServicesResultPane(server);
                    panel = Assert.IsType<WebServerWebServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                    // The reloaded pane is a new object, so the tree is looked up again before its
                    // ImageIndex is compared.
                    Assert.Equal(icon, panel.Controls.Find("treeView1", true).OfType<TreeView>().Single().Nodes[0].Nodes[0].Nodes[0].Nodes[0].ImageIndex);
                }
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void WebServicesPanelPublishesAPoolOnTheRuntimeAndDeletesIt()
        {
            // The runtime's listener stand-in on a free port, which WEB1's published connection of
            // SOL1 names: a pool added on that connection takes its port.
            int port = Harness.FreePort();
            string world = Path.Combine(Harness.AdminHome, "WEB1", "x3webadmin", "getx3world.xml");
            // The original text is kept so the finally block can restore the file for other tests.
            string published = File.ReadAllText(world);
            // (another test's publication may have rewritten the file: "<port id="1801" />")
            File.WriteAllText(world, System.Text.RegularExpressions.Regex.Replace(published, "<port id=\"1801\" ?/>", "<port id=\"" + port + "\"/>"));
            // The listener is started before the console, so it is already on the port when the
            // panel publishes.
            var adxd = Harness.StartAdxd(port);
            var console = Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleWebServer>().Single();
                var server = (XmlDocument)module.WebScopePane.Elements.Single().Tag;
                module.WebCtrl.loadWebServicesResultPane(server);
                var panel = Assert.IsType<WebServerWebServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var tree = panel.Controls.Find("treeView1", true).OfType<TreeView>().Single();
                // The new pool is added under this third-level node, one level above where
                // existing pools sit.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                // The private click handler is invoked by reflection with a null sender; the code
                // then reads the new pool from the tree's selected node, whose Tag holds its
                // XmlNode.
                typeof(WebServerWebServicesPanel).GetMethod("ButtonAdd_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });
                var pool = (XmlNode)tree.SelectedNode.Tag;
                // The id is whatever the panel generated for the new pool, and is used to find it
                // in the stored definitions.
                string id = pool.Attributes["id"].Value;

                // Publish sends the new pool (poolsetdef, then ADEFPOOLWS:POOLWS on the runtime); a pool
                // marked for deletion goes in a nested pooldeldef request (ADEFPOOLWS:SUPPOOLWS first).
                IEnumerable<string> Publish(string request, ArrayList publish, ArrayList delete)
                {
                    var command = new XmlDocument();
                    command.LoadXml("<x3webadmin>" + request + "</x3webadmin>");
                    // The publish list holds pools to send and the delete list pools to remove;
                    // each call builds a new configurator.
                    var configurator = new WebConfigurator(server, "poolsetdef", command, publish, delete, module.WebCtrl, Config.GetConfig(module.ModuleName));
                    configurator.LaunchConfigurator();
                    // Select is lazy, but Assert.Equal enumerates it at once, while the
                    // configurator is still in scope.
                    return configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText);
                }
                // Publishing one new pool yields a single ok step, after which its entry appears
                // in poolgetdef.
                Assert.Equal(new[] { "ok" }, Publish("<request id=\"poolsetdef\"><data>" + pool.OuterXml + "</data></request>", new ArrayList { pool }, new ArrayList()));
                var defs = new XmlDocument();
                defs.LoadXml(Web1Store("poolgetdef"));
                Assert.NotNull(defs.SelectSingleNode("/admreply/entries[@id='" + id + "']"));
                // Here the outer request carries empty data and the nested x3webadmin carries the
                // pooldeldef; two ok steps are expected, and the id must then be gone from
                // poolgetdef.
                Assert.Equal(new[] { "ok", "ok" }, Publish("<request id=\"poolsetdef\"><data/></request><x3webadmin><request id=\"pooldeldef\"><data><entries id=\"" + id + "\"/></data></request></x3webadmin>", new ArrayList(), new ArrayList { pool }));
                Assert.DoesNotContain(id, Web1Store("poolgetdef"));
            }
            finally
            {
                // The console is disposed before the listener is killed, and getx3world.xml is
                // restored last, even when an assertion fails.
                console.Dispose();
                adxd.Kill();
                File.WriteAllText(world, published);
            }
        }

        [Fact]
        public void LauncherConfiguresAndPublishesWeb1FromFiles()
        {
            string config = WriteFile("web-config.xml",
                "<x3webadmin><request id=\"setconfig\"><data><web.apache.port>8125</web.apache.port></data></request></x3webadmin>");
            var run = Harness.RunLauncher("LauncherWeb.exe", "-local -name:WEB1 -config:" + config);
            // The launcher's output is the assertion message, so a nonzero exit shows what it
            // printed.
            Assert.True(run.ExitCode == 0, run.Output);
            Assert.Contains("<web.apache.port>8125</web.apache.port>", Web1Store("getconfig"));

            string host = Environment.MachineName;
            // The connection id is built from the host name and port 1801, and portnum 8125
            // matches the port set by the config step above.
            string publish = WriteFile("web-publish.xml",
                "<x3webadmin><request id=\"setx3world\"><data><solutions><solution id=\"SOL1\" product=\"ADX\">" +
                "<dossiers><dossier id=\"SOL1\" coche=\"yes\"><langs>ENG</langs></dossier><dossier id=\"SOL1ARC\" coche=\"yes\" archiveof=\"SOL1\"><langs>ENG</langs></dossier></dossiers>" +
                "<connexions><connexion id=\"SOL1_" + host + "_1801\" pass=\"\" user=\"\" applisrv=\"yes\"><host id=\"" + host + "\"/><port id=\"1801\"/></connexion></connexions>" +
                "<http filepath=\"\" hostname=\"" + host + "\" hostnamepublic=\"\" httpalias=\"SOL1\" networkpath=\"\" portnum=\"8125\" portpublicof=\"\"/>" +
                "</solution></solutions></data></request></x3webadmin>");
            run = Harness.RunLauncher("LauncherWeb.exe", "-local -name:WEB1 -publish:" + publish);
            Assert.True(run.ExitCode == 0, run.Output);
            // The archive folder SOL1ARC appearing in getx3world shows the publish file reached
            // WEB1.
            Assert.Contains("<dossier id=\"SOL1ARC\"", Web1Store("getx3world"));
        }

        [Fact]
        public void LauncherTakesWeb1FromItsHostWhenTheConsoleDoesNotListIt()
        {
            // The host's installation gives the web server's folder as component.web.path.
            string list = Path.Combine(Harness.AppData, ".contoso", "console", "webs.xml");
            // The current list is saved so the finally block can put it back.
            string webs = File.ReadAllText(list);
            try
            {
                // With no servers listed, the launcher must find WEB1 through the -host argument
                // instead.
                File.WriteAllText(list, "<webservers />");
                string config = WriteFile("web-config.xml",
                    "<x3webadmin><request id=\"setconfig\"><data><web.apache.port>8125</web.apache.port></data></request></x3webadmin>");
                var run = Harness.RunLauncher("LauncherWeb.exe", "-local -name:WEB1 -host:" + Environment.MachineName + " -config:" + config);
                Assert.True(run.ExitCode == 0, run.Output);
                // The launcher adds WEB1 to the list, with its configpath set to AdminHome/WEB1.
                Assert.Contains("<configpath>" + Path.Combine(Harness.AdminHome, "WEB1") + "</configpath>", File.ReadAllText(list));
            }
            finally
            {
                File.WriteAllText(list, webs);
            }
        }

        [Fact]
        public void LauncherSaysWhatIsWrong()
        {
            // WEB9 is not listed and no -host is given, so loading fails with exit code 69.
            var run = Harness.RunLauncher("LauncherWeb.exe", "-local -name:WEB9 -config:");
            Assert.Equal(69, run.ExitCode);
            Assert.Contains("Target web loading failed ! host not provided !", run.Output);

            // A publish file that does not exist gives exit code 26 and the open-file message.
            run = Harness.RunLauncher("LauncherWeb.exe", "-local -name:WEB1 -publish:" + Path.Combine(Path.GetTempPath(), "no-such-web-file.xml"));
            Assert.Equal(26, run.ExitCode);
            Assert.Contains("Could not open file", run.Output);
        }
    }
}
