/*
 * Drives the Java bridge module of a running console from end to end. Each test starts the
 * console, finds its single ModuleJavaServer, takes the server XmlDocument from the scope pane's
 * only element and calls the scope pane's JavaServerCtrl directly. The first test loads each
 * result pane in turn and checks which panel becomes the console's current pane. It then runs the
 * configurator and checks two files on the host side. The second test reloads the server and asks
 * the controller for its version, and every test disposes the console in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BeldeLix.Console.JavaServer;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.JavaServer.ResultPanes;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class JavaServerTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so Harness.Init runs before
        /// every test.
        /// </summary>
        public JavaServerTests()
        {
            Harness.Init();
        }

        [Fact]
        public void JavaServerModuleShowsJava1AndOpensItsPanelsAndConfigurator()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                // Single throws if the console loaded no ModuleJavaServer or more than one, so
                // this also checks that exactly one is registered.
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleJavaServer>().Single();
                Assert.Equal("Java bridge", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                var scope = (JavaServerScopePane)module.ModuleScopePane;
                var element = scope.Elements.Single();
                Assert.Contains("JAVA1", element.ElementText);
                // Every load below receives this same XmlDocument instance, so the version edited
                // further down affects the later loads.
                var server = (XmlDocument)element.Tag;

                scope.JavaServerCtrl.LoadJavaServerResultPane(server);
                var panel = Assert.IsType<JavaServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The port is read from the panel's AdxComposant control, which is found by name
                // anywhere in the control tree; it must be 1898 before the configurator below
                // sends 1899.
                Assert.Equal("1898", panel.Controls.Find("adxComposant1", true).OfType<CommonControls.AdxComposant>().Single().GetValue("serverjava.service.adxdport"));

                scope.JavaServerCtrl.LoadServicesResultPane(server);
                Assert.Equal("JavaServerServicesPanel", Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane").GetType().Name);

                scope.JavaServerCtrl.LoadPublicationsResultPane(server);
                Assert.Equal("JavaServerPublicationsPanel", Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane").GetType().Name);

                // A bridge of the older line (JAV. before a major of 50 or less) publishes folders.
                server.DocumentElement.SelectSingleNode("./version").InnerText = "JAV.40.0";
                scope.JavaServerCtrl.LoadPublicationsResultPane(server);
                Assert.Equal("JavaServerFoldersPanel", Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane").GetType().Name);

                // Configuring sends the values to the host and marks the component active there.
                var request = new XmlDocument();
                request.LoadXml("<x3webadmin><request id=\"setconfig\"><data><serverjava.service.adxdport>1899</serverjava.service.adxdport><serverjava.service.httpport>28881</serverjava.service.httpport></data></request></x3webadmin>");
                // The configurator type is looked up by its full name in the module's assembly,
                // and Activator picks the constructor that matches these six arguments; if the
                // name is not found, GetType returns null and CreateInstance throws.
                var configurator = (IAdxConfigurator)Activator.CreateInstance(typeof(ModuleJavaServer).Assembly.GetType("BeldeLix.Console.JavaServer.Configurators.JavaServerConfigurator"),
                    server, "setconfig", request, null, scope.JavaServerCtrl, Config.GetConfig(module.ModuleName));
                configurator.LaunchConfigurator();
                // LaunchConfigurator runs on the test thread here, and all three progress steps
                // must end with the status ok.
                Assert.Equal(new[] { "ok", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
                // The home is the parent of the server's configpath: a configpath of /base/JAVA1
                // gives /base, under which JAVA1/x3webadmin/getconfig.xml and inst/adxinstalls.xml
                // are both read.
                string home = Path.GetDirectoryName(server.DocumentElement.SelectSingleNode("./configpath").InnerText);
                Assert.Contains("<serverjava.service.adxdport>1899</serverjava.service.adxdport>", File.ReadAllText(Path.Combine(home, "JAVA1", "x3webadmin", "getconfig.xml")));
                // The adxdport value that was sent, 1899, must also appear as all.host.port.
                Assert.Contains("<all.host.port>1899</all.host.port>", File.ReadAllText(Path.Combine(home, "inst", "adxinstalls.xml")));
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void Java1AddedAgainReadsItsVersionFromTheHost()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleJavaServer>().Single();
                var scope = (JavaServerScopePane)module.ModuleScopePane;
                var server = (XmlDocument)scope.Elements.Single().Tag;
                // LoadJavaServer must report success before the version is requested.
                Assert.True(scope.JavaServerCtrl.LoadJavaServer(server));

                // Add keeps no version, so opening the server asks the host's configuration for it.
                var component = new AdxComponents.CAdxComponent(new XmlDocument { InnerXml = server.DocumentElement.SelectSingleNode("./module").OuterXml }, Config.GetConfig(module.ModuleName));
                // The call must return true and pass 12.0.0 back through the out parameter.
                Assert.True(scope.JavaServerCtrl.GetWebServerVersion(component, out string version, true, Config.GetConfig(module.ModuleName)));
                Assert.Equal("12.0.0", version);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
