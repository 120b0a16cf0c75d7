/*
 * Tests the print server module in the console and the LauncherReport command-line tool against
 * two configured print servers, EDT1 and EDT2. The console tests find the single
 * ModuleReportServer and take a server XmlDocument from its scope pane. They call ReportCtrl to
 * load each result pane and check the panel type and its values. Configurators run on a separate
 * thread and are judged by their XML progress and the files they leave behind. The launcher tests
 * write request XML into temporary folders, run the tool through Harness and check its exit codes,
 * its output and the rewritten server files. Tests that change shared files save them first and
 * restore them in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Report;
using BeldeLix.Console.Report.Configurators;
using BeldeLix.Console.Report.ResultPanes;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class ReportTests
    {
        public ReportTests()
        {
            // This runs before every test, because xUnit builds a new instance of the class for
            // each test.
            Harness.Init();
        }

        /// <summary>A print server's folder in the stand-in installation (its configpath in the console's reports.xml).</summary>
        private static string ServerFolder(string name)
        {
            // reports.xml is read from the console's folder under Harness.AppData on every call,
            // so the result reflects the file as it is at that moment.
            var reports = new XmlDocument();
            reports.Load(Path.Combine(Harness.AppData, ".contoso", "console", "reports.xml"));
            // The result is the configpath of the reportserver whose name attribute matches; for
            // an unknown name the node is null and reading InnerText throws
            // NullReferenceException.
            return reports.SelectSingleNode("/reportservers/reportserver[@name='" + name + "']/configpath").InnerText;
        }

        [Fact]
        public void ReportModuleShowsEdt1AndOpensItsPanelsAndConfigurator()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleReportServer>().Single();
                Assert.Equal("Print servers", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                var scope = module.ReportScopePane;
                // Single requires exactly one element whose text contains EDT1.
                var element = scope.Elements.Single(e => e.ElementText.Contains("EDT1"));
                var server = (XmlDocument)element.Tag;

                // The configuration panel shows the dictionary and values the host's request tool sends;
                // loading the server lists its published solution under it in the tree.
                scope.ReportCtrl.LoadReportServerResultPane(server, "DEFAULT");
                // IsType both checks the console's current result pane and casts it.
                var panel = Assert.IsType<ReportServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The service prefix shown in the panel must equal the server name EDT1.
                Assert.Equal("EDT1", panel.Controls.Find("adxComposant1", true).OfType<CommonControls.AdxComposant>().Single().GetValue("all.processsrv.svcprefixname"));
                // The solution appears as a child of the EDT1 element, identified by the [ID:SOL1]
                // text.
                Assert.Contains(element.Childs, c => c.ElementText.Contains("[ID:SOL1]"));

                scope.ReportCtrl.LoadServicesResultPane(server, "DEFAULT");
                var services = Assert.IsType<ReportServerServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The service name is in SubItems[1], and at least one row must carry EDT1 there.
                Assert.Contains(Harness.Field<ListView>(services, "listViewServices").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "EDT1");

                scope.ReportCtrl.LoadFoldersResultPane(server, "DEFAULT");
                var folders = Assert.IsType<ReportServerFoldersPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The folders panel must list exactly one solution, SOL1.
                Assert.Equal("SOL1", Harness.Field<ListView>(folders, "listViewSolutions").Items.Cast<ListViewItem>().Single().Text);

                // Configuring sends the values to the host, then refreshes the published solutions.
                var request = new XmlDocument();
                // The setconfig request changes only all.processsrv.srvport, to 1900.
                request.LoadXml("<x3webadmin><request id=\"setconfig\"><data><all.processsrv.srvport>1900</all.processsrv.srvport></data></request></x3webadmin>");
                var configurator = new ReportConfigurator(server, "setconfig", request, null, scope.ReportCtrl, Config.GetConfig(module.ModuleName));
                // On its own thread, as the progress dialog runs it (it waits on tasks of its own).
                var thread = new System.Threading.Thread(configurator.LaunchConfigurator);
                thread.Start();
                // Join blocks the test until the configurator finishes, so XmlProgress is complete
                // when it is read.
                thread.Join();
                // There are three progress steps, and each must have the status ok.
                Assert.Equal(new[] { "ok", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
                // The port that was sent must then appear in EDT1's x3webadmin/getconfig.xml,
                // under its configpath.
                Assert.Contains("<all.processsrv.srvport>1900</all.processsrv.srvport>", File.ReadAllText(Path.Combine(ServerFolder("EDT1"), "x3webadmin", "getconfig.xml")));
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void ReportModuleOpensDirectModePrintServerEdt2FromItsOwnFiles()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var scope = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleReportServer>().Single().ReportScopePane;
                // EDT2 is picked by its display text, just as EDT1 is in the test above.
                var element = scope.Elements.Single(e => e.ElementText.Contains("EDT2"));
                var server = (XmlDocument)element.Tag;

                // Its adxsrvimp answers 2.31: the panel's values come from Config/adxeditionserverconfig.xml and
                // tools/ADXADMIN/xrepository.xml, the tree from the solutions file (profile DEFAULT publishes SOL1).
                scope.ReportCtrl.LoadReportServerResultPane(server, "DEFAULT");
                var panel = Assert.IsType<ReportServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // The port 1891 comes from EDT2's own configuration files, not from a request to
                // the host.
                Assert.Equal("1891", panel.Controls.Find("adxComposant1", true).OfType<CommonControls.AdxComposant>().Single().GetValue("all.processsrv.srvport"));
                // The tree must gain a DEFAULT profile node whose children include SOL1.
                Assert.Contains(element.Childs, p => p.ElementText == "DEFAULT" && p.Childs.Any(c => c.ElementText.Contains("[ID:SOL1]")));

                // The service of each profile; with no PowerShell here its state can't be read.
                scope.ReportCtrl.LoadServicesResultPane(server, "DEFAULT");
                var services = Assert.IsType<ReportServerServicesPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var service = Harness.Field<ListView>(services, "listViewServices").Items.Cast<ListViewItem>().Single();
                // The service name is the stored prefix PRINTSRV_EDT2_ followed by the profile
                // name DEFAULT.
                Assert.Equal("PRINTSRV_EDT2_DEFAULT", service.SubItems[1].Text);
                // The status attribute of the state node must be the literal unknow.
                Assert.Equal("unknow", ((XmlNode)service.Tag).SelectSingleNode("state/@status").Value);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void LauncherReportAddsAndDeletesASolutionInDirectMode()
        {
            // A fresh temporary folder holds the request files, and finally deletes it with its
            // contents.
            string folder = Path.Combine(Path.GetTempPath(), "report-direct-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // EDT2's solutions file is the file the launcher rewrites.
                string solutions = Path.Combine(ServerFolder("EDT2"), "Config", "adxeditionserversolutions.xml");
                string add = Path.Combine(folder, "add.xml");
                // The add request publishes SOL2 under profile DEFAULT, with this machine's name
                // as host and 1802 as port.
                File.WriteAllText(add, "<x3webadmin><request id=\"setadxsols\"><data><solutions><solution id=\"SOL2\" product=\"ADX\" multimain=\"\" profile=\"DEFAULT\">"
                    + "<dossiers><dossier id=\"SOL2\" /></dossiers><connexions><connexion id=\"SOL2\" pass=\"\" user=\"\" type=\"MAIN\" applisrv=\"yes\">"
                    + "<host id=\"" + Environment.MachineName + "\" /><port id=\"1802\" /></connexion></connexions></solution></solutions></data></request></x3webadmin>");
                string del = Path.Combine(folder, "del.xml");
                // The delete request names only SOL2 and its profile.
                File.WriteAllText(del, "<x3webadmin><request id=\"deladxsols\"><data><solutions><solution id=\"SOL2\" profile=\"DEFAULT\" /></solutions></data></request></x3webadmin>");

                // Both rewrite the solutions file, then end with exit 26: restarting the print service
                // (net stop / net start) needs a Windows host.
                var added = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT2 /solution:SOL1 /publishAdd:" + add);
                var content = File.ReadAllText(solutions);
                // The file stores solutions as sol elements rather than solution elements, and
                // both SOL2 and the existing SOL1 must be present.
                Assert.True(content.Contains("<sol id=\"SOL2\"") && content.Contains("<sol id=\"SOL1\""), added.Output);

                // A delete removes only the solutions it names.
                var deleted = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT2 /solution:SOL1 /publishDel:" + del);
                content = File.ReadAllText(solutions);
                // SOL2 must be gone and SOL1 must remain.
                Assert.True(!content.Contains("<sol id=\"SOL2\"") && content.Contains("<sol id=\"SOL1\""), deleted.Output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LauncherReportKeepsTheServicePrefixOfEdt2WhenItSavesItsConfig()
        {
            string folder = Path.Combine(Path.GetTempPath(), "report-direct-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // EDT2's stored configuration is read before the run and written back in finally, so
            // later tests find it unchanged.
            string stored = Path.Combine(ServerFolder("EDT2"), "Config", "adxeditionserverconfig.xml");
            string saved = File.ReadAllText(stored);
            try
            {
                // The request names no prefix, so the stored one stays.
                string config = Path.Combine(folder, "config.xml");
                File.WriteAllText(config, "<x3webadmin><request id=\"setconfig\"><data><print.processes.nbmaxproc>7</print.processes.nbmaxproc></data></request></x3webadmin>");
                var run = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT2 /config:" + config);
                // The prefixname attribute must still read PRINTSRV_EDT2_ after the save.
                Assert.True(File.ReadAllText(stored).Contains("prefixname=\"PRINTSRV_EDT2_\""), run.Output);
            }
            finally
            {
                File.WriteAllText(stored, saved);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LauncherReportConfiguresAndPublishesFromXmlFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "report-launcher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string config = Path.Combine(folder, "config.xml");
                File.WriteAllText(config, "<x3webadmin><request id=\"setconfig\"><data><print.processes.nbmaxproc>7</print.processes.nbmaxproc></data></request></x3webadmin>");
                string publish = Path.Combine(folder, "publish.xml");
                File.WriteAllText(publish, "<x3webadmin><request id=\"setadxsols\"><data><solutions><solution id=\"SOL1\" product=\"ADX\" multimain=\"\" profile=\"DEFAULT\">"
                    + "<dossiers><dossier id=\"SOL1\" /><dossier id=\"DEMO\" /></dossiers><connexions><connexion id=\"SOL1\" pass=\"\" user=\"\" type=\"MAIN\" applisrv=\"yes\">"
                    + "<host id=\"" + Environment.MachineName + "\" /><port id=\"1801\" /></connexion></connexions></solution></solutions></data></request></x3webadmin>");

                // /config applies the setconfig request in the file to the named print server, and
                // success means exit code 0.
                var configured = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT1 /config:" + config);
                Assert.True(configured.ExitCode == 0, configured.Output);
                // The new nbmaxproc value, 7, must reach EDT1's getconfig.xml.
                Assert.Contains("<print.processes.nbmaxproc>7</print.processes.nbmaxproc>", File.ReadAllText(Path.Combine(ServerFolder("EDT1"), "x3webadmin", "getconfig.xml")));

                // /publishSet sends a setadxsols request whose solution SOL1 lists two dossiers,
                // SOL1 and DEMO.
                var published = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT1 /publishSet:" + publish);
                Assert.True(published.ExitCode == 0, published.Output);
                // getadxsols.xml must then contain the added DEMO dossier.
                Assert.Contains("<dossier id=\"DEMO\" />", File.ReadAllText(Path.Combine(ServerFolder("EDT1"), "x3webadmin", "getadxsols.xml")));

                // A file that isn't there, or a print server the console doesn't know, is named and ends the run.
                var missing = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT1 /config:" + Path.Combine(folder, "nofile.xml"));
                // A missing request file ends the run with exit code 26, and the message names the
                // file's full path.
                Assert.Equal(26, missing.ExitCode);
                Assert.Contains("Could not open file " + Path.Combine(folder, "nofile.xml"), missing.Output);
                var unknown = Harness.RunLauncher("LauncherReport.exe", "-local /name:EDT9 /config:" + config);
                // An unknown print server name ends the run with exit code 69 instead.
                Assert.Equal(69, unknown.ExitCode);
                Assert.Contains("Target report loading failed", unknown.Output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LauncherReportPromptGoesBackToTheMenuOnAMissingOrUnknownPrintServer()
        {
            // An empty answer, the connect number alone or an unknown name each bring the menu back.
            var run = Harness.Run("bash", "-c \"printf '\\n5\\nNOPE\\nexit\\n' | mono LauncherReport.exe -quiet -local /prompt\"", Harness.Bin);
            // The final exit answer must end the tool with exit code 0, which shows that none of
            // the earlier answers ended it.
            Assert.True(run.ExitCode == 0, run.Output);
            // The unknown name must be reported with exactly this text.
            Assert.Contains("PrintServer not found : NOPE", run.Output);
        }

        [Fact]
        public void ReportModuleResetsEdt1ThroughTheHostRequestTool()
        {
            var console = (Frm_principal)Harness.StartConsole();
            // adxinstalls.xml is saved before the test and written back in finally, because the
            // reset changes it.
            string adxinstalls = Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml");
            string installs = File.ReadAllText(adxinstalls);
            string getconfig = Path.Combine(ServerFolder("EDT1"), "x3webadmin", "getconfig.xml");
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleReportServer>().Single();
                var scope = module.ReportScopePane;
                var server = (XmlDocument)scope.Elements.Single(e => e.ElementText.Contains("EDT1")).Tag;
                scope.ReportCtrl.LoadReportServerResultPane(server, "DEFAULT");
                // A getconfig.xml is written first, so that the reset's removal of it can be seen.
                File.WriteAllText(getconfig, "<all.processsrv.srvport>1900</all.processsrv.srvport>");

                // The reset asks the host's request tool to forget the component's configuration,
                // then marks the component idle in adxinstalls.xml.
                var configurator = new ReportConfigurator(server, "resetcomponent", scope.ReportCtrl.GetXmlRequest(server, "resetcomponent"), null, scope.ReportCtrl, Config.GetConfig(module.ModuleName));
                var thread = new System.Threading.Thread(configurator.LaunchConfigurator);
                thread.Start();
                thread.Join();
                // SelectSingleNode reads only the first step's status.
                Assert.Equal("ok", configurator.XmlProgress.SelectSingleNode("/progress/step/status").InnerText);
                // The reset must remove EDT1's getconfig.xml.
                Assert.False(File.Exists(getconfig));
            }
            finally
            {
                File.WriteAllText(adxinstalls, installs);
                console.Dispose();
            }
        }
    }
}
