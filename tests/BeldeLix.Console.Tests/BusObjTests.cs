using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.BusObj;
using BeldeLix.Console.BusObj.Configurators;
using BeldeLix.Console.BusObj.Forms;
using BeldeLix.Console.BusObj.ResultPanes;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class BusObjTests
    {
        public BusObjTests()
        {
            Harness.Init();
        }

        [Fact]
        public void BusObjModuleShowsBo1AndOpensItsPanelsConfiguratorsAndForms()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleBusObj>().Single();
                Assert.Equal("Business objects", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);
                // The module's Config, looked up by its ModuleName, is handed to both
                // configurators and both forms below.
                Config config = Config.GetConfig(module.ModuleName);

                var scope = (BusObjScopePane)module.ModuleScopePane;
                var element = scope.Elements.Single();
                Assert.Contains("BO1", element.ElementText);
                // The element's Tag is the server's XmlDocument; its configpath and servername
                // nodes feed the assertions and the login form below.
                var server = (XmlDocument)element.Tag;

                // The server panel shows the dictionary (resources/dictionary/bo_dict.xml) with the
                // component's values from the installation, and its defaults where it has none.
                scope.BusObjCtrl.LoadBusObjServerResultPane(server);
                var panel = Assert.IsType<BusObjServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // Find with true searches the whole control tree, and Single requires exactly one
                // AdxComposant named obdelixComposant1 in it.
                var values = panel.Controls.Find("obdelixComposant1", true).OfType<CommonControls.AdxComposant>().Single();
                Assert.Equal(server.DocumentElement.SelectSingleNode("./configpath").InnerText, values.GetValue("component.busobj.path"));
                Assert.Equal("6405", values.GetValue("busobj.rest.port"));
                // GetUpdatedBusinessObject is non-public, so it is reached by reflection and
                // invoked with no arguments; its XmlDocument of the panel's values is the input
                // both configurators take.
                var busobj = (XmlDocument)typeof(BusObjServerPanel).GetMethod("GetUpdatedBusinessObject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, null);

                scope.BusObjCtrl.LoadDocsPublicationsResultPane(server);
                Assert.IsType<BusObjPublicationsPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));

                // Both configurators (the V6 one and the newer one, on their common base) take the
                // panel's values and lay out the configuration's steps.
                BusObjConfiguratorCommon v6 = new BusObjConfiguratorV6(busobj, "config", null, scope.BusObjCtrl, config);
                // BusObjNewConfigurator is resolved by name from the assembly of
                // BusObjConfiguratorV6 and built with Activator.CreateInstance, which picks the
                // constructor that fits these five arguments; if GetType finds no such type it
                // gives null and the call throws.
                var latest = (BusObjConfiguratorCommon)Activator.CreateInstance(typeof(BusObjConfiguratorV6).Assembly.GetType("BeldeLix.Console.BusObj.Configurators.BusObjNewConfigurator"),
                    busobj, "config", null, scope.BusObjCtrl, config);
                foreach (IAdxConfigurator configurator in new[] { v6, latest })
                {
                    // The parameters must carry the port as key=value text taken from the panel's
                    // values, and the first step status found must still be wait, since neither
                    // configurator is launched here.
                    Assert.Contains("busobj.rest.port=6405", configurator.ConfiguratorParameters);
                    Assert.Equal("wait", configurator.XmlProgress.SelectSingleNode("/progress/step/status").InnerText);
                }

                // Show creates and loads the form before its list view is read, and the using
                // block disposes it afterwards; the list must show exactly one item, SOL1.
                using (var solutions = new FrmLstSolBi(ModuleCtrl.getSolutionListDelegate(), config))
                {
                    solutions.Show();
                    Assert.Equal("SOL1", Harness.Field<ListView>(solutions, "listView1").Items.Cast<ListViewItem>().Single().Text);
                }
                // The account form's server is looked up by the name in the server document's
                // servername node; UserX3 must come out as Admin.
                using (var account = new X3AccountForm(ServerProvider.GetServer(server.DocumentElement.SelectSingleNode("./servername").InnerText, config), "SOL1", "ENG", config))
                {
                    account.Show();
                    Assert.Equal("Solution login", account.Text);
                    Assert.Equal("Admin", account.UserX3);
                }
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void ConfigurationLogsOnToAndOffTheRestServiceOfBo1()
        {
            // The business-objects server's REST service is the stand-in bin/busobj-rest.exe, on a
            // free port that the configured server names.
            int port = Harness.FreePort();
            var rest = Harness.StartStandIn("busobj-rest.exe " + port, "busobj-rest: listening on");
            string installs = Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml");
            // adxinstalls.xml is read before the console starts and written back in finally, so
            // later tests see it as it was whatever the run wrote.
            string kept = File.ReadAllText(installs);
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleBusObj>().Single();
                var scope = (BusObjScopePane)module.ModuleScopePane;
                scope.BusObjCtrl.LoadBusObjServerResultPane((XmlDocument)scope.Elements.Single().Tag);
                var panel = Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane");
                var busobj = (XmlDocument)typeof(BusObjServerPanel).GetMethod("GetUpdatedBusinessObject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, null);
                // The panel's values are overridden so the run targets this test's port with a
                // known admin password.
                busobj.SelectSingleNode("/module/busobj.rest.port").InnerText = port.ToString();
                busobj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText = "Secret123";

                var configurator = (IAdxConfigurator)Activator.CreateInstance(typeof(BusObjConfiguratorV6).Assembly.GetType("BeldeLix.Console.BusObj.Configurators.BusObjNewConfigurator"),
                    busobj, "config", null, scope.BusObjCtrl, Config.GetConfig(module.ModuleName));
                configurator.LaunchConfigurator();
                // LaunchConfigurator runs the steps, and exactly three step statuses must all read
                // ok.
                Assert.Equal(new[] { "ok", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
            }
            finally
            {
                console.Dispose();
                rest.Kill();
                File.WriteAllText(installs, kept);
            }
        }

        [Fact]
        public void PublicationOfSol1AddsItsOdbcDataSourceToTheRegistryOfBo1sHost()
        {
            // BO1's host is a Windows host: its WINDIR is the stand-in's BO1/Windows, whose System32
            // holds the registry tool reg, over registry.txt.
            string windows = Path.Combine(Harness.AdminHome, "BO1", "Windows");
            string registry = Path.Combine(windows, "System32", "registry.txt");
            string solutionFile = Path.Combine(Harness.AdminHome, "SOL1", "solution.xml");
            // kept holds, in this order, registry.txt, solution.xml, PATH and WINDIR; finally
            // restores each of them by these indexes.
            string[] kept = { File.ReadAllText(registry), File.ReadAllText(solutionFile), Environment.GetEnvironmentVariable("PATH"), Environment.GetEnvironmentVariable("WINDIR") };
            Environment.SetEnvironmentVariable("WINDIR", windows);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(windows, "System32") + ":" + kept[2]);
            int restPort = Harness.FreePort();
            var rest = Harness.StartStandIn("busobj-rest.exe " + restPort, "busobj-rest: listening on");
            int adxdPort = Harness.FreePort();
            // adxd gets its own free port, separate from the REST port; that port goes into the
            // login options below.
            var adxd = Harness.StartAdxd(adxdPort);
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleBusObj>().Single();
                var scope = (BusObjScopePane)module.ModuleScopePane;
                var server = (XmlDocument)scope.Elements.Single().Tag;
                scope.BusObjCtrl.LoadDocsPublicationsResultPane(server);
                var panel = (BusObjPublicationsPanel)Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane");
                var solution = (IAdxSolution)ModuleCtrl.getSolutionListDelegate()["SOL1"];
                var busobj = new XmlDocument();
                // busobj is a new document loaded from the server's module node, with the port and
                // password appended as child elements, so the server document in the element's Tag
                // stays unchanged.
                busobj.LoadXml(server.DocumentElement.SelectSingleNode("./module").OuterXml);
                busobj.DocumentElement.AppendChild(busobj.CreateElement("busobj.rest.port")).InnerText = restPort.ToString();
                busobj.DocumentElement.AppendChild(busobj.CreateElement("busobj.login.adminpwd")).InnerText = "Secret123";
                // The options are those the panel takes from the solution login form: folder, user,
                // password, language, then the runtime's host and port and the host's account.
                var host = ServerProvider.GetServer(solution.Server, Config.GetConfig(module.ModuleName));
                string[] login = { "SOL1", "Admin", "", "ENG", host.GetHostName(), adxdPort.ToString(), host.GetUser(), host.GetPwd() };

                // The reporting node comes from the panel; after the run the assertions read its
                // database dblink, host and name.
                XmlNode reporting = panel.CreateNewNodeSolutionBi(solution);
                // This seven-argument constructor is the publish form, which also takes the
                // solution, the reporting node and the login options.
                var configurator = (IAdxConfigurator)Activator.CreateInstance(typeof(BusObjConfiguratorV6).Assembly.GetType("BeldeLix.Console.BusObj.Configurators.BusObjNewConfigurator"),
                    busobj, "publish", solution, reporting, login, scope.BusObjCtrl, Config.GetConfig(module.ModuleName));
                configurator.LaunchConfigurator();
                Assert.Equal(new[] { "ok", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
                // The data source is the reporting node's link, with the driver that the host's
                // registry lists and the node's database host and name.
                string source = reporting.SelectSingleNode("database/dblink").InnerText;
                string stored = File.ReadAllText(registry);
                Assert.Contains("\"" + source + "\"=\"ODBC Driver 17 for SQL Server\"", stored);
                // The expected text uses \n line ends and a Driver path built with Path.Combine;
                // the Server value is the host followed by two backslash characters before its
                // closing quote.
                Assert.Contains("[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\" + source + "]\n\"Driver\"=\"" + Path.Combine(windows, "System32", "msodbcsql17.dll") + "\"\n\"Server\"=\"" + reporting.SelectSingleNode("database/host").InnerText + "\\\\\"\n\"Database\"=\"" + reporting.SelectSingleNode("database/name").InnerText + "\"", stored);
            }
            finally
            {
                console.Dispose();
                rest.Kill();
                adxd.Kill();
                File.WriteAllText(registry, kept[0]);
                File.WriteAllText(solutionFile, kept[1]);
                // boworld.xml under BO1 is deleted so the next test starts without it.
                File.Delete(Path.Combine(Harness.AdminHome, "BO1", "boworld.xml"));
                Environment.SetEnvironmentVariable("WINDIR", kept[3]);
                Environment.SetEnvironmentVariable("PATH", kept[2]);
            }
        }

        [Fact]
        public void SelectingAPublicationWhoseReportingNodeHasNoDblinkShowsItsDetails()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleBusObj>().Single();
                var scope = (BusObjScopePane)module.ModuleScopePane;
                scope.BusObjCtrl.LoadDocsPublicationsResultPane((XmlDocument)scope.Elements.Single().Tag);
                var panel = (BusObjPublicationsPanel)Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane");
                var solution = (IAdxSolution)ModuleCtrl.getSolutionListDelegate()["SOL1"];

                // A stored publication of SOL1 whose reporting node was written without a dblink.
                var stored = new XmlDocument();
                // The database element has a name and a type but no dblink node; the runtime port
                // is 1801.
                stored.LoadXml("<solution id='SOL1'><solutionbis><solutionbi id='SOL1'><host>" + solution.Server + "</host><path>" + solution.ConfigPath
                    + "</path><database id='SOL1'><name>SOL1</name><type>SQLSERVER</type></database><runtime><port>1801</port></runtime></solutionbi></solutionbis></solution>");
                // ShowSelectedSol takes the stored solution element from the item's Tag.
                panel.ShowSelectedSol(new ListViewItem { Tag = stored.DocumentElement });
                var details = Harness.Field<ListView>(panel, "listView2").Items.Cast<ListViewItem>().Single();
                Assert.Equal("SOL1", details.SubItems[5].Text);
                // Sub-item 7 must exist with empty text; an absent sub-item would make the indexer
                // throw and fail the test.
                Assert.Equal("", details.SubItems[7].Text);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
