using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Documentation;
using BeldeLix.Console.Documentation.Configurators;
using BeldeLix.Console.Documentation.ResultPanes;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class DocumentationTests
    {
        public DocumentationTests()
        {
            // Calling Init first runs Harness's static constructor, which sets APPDATA, HOME and
            // the assembly resolver before any program type is loaded.
            Harness.Init();
        }

        private static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call yields a distinct
            // folder name.
            string folder = Path.Combine(Path.GetTempPath(), "doc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>An install-format target file: DOC1 as the host lists it, plus the documentation values.</summary>
        private static string WriteTarget(string folder)
        {
            var install = new XmlDocument();
            install.Load(Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml"));
            var target = new XmlDocument();
            target.LoadXml("<install/>");
            // ImportNode with deep set to true copies the module and all its children into the
            // target document, because a node cannot be appended to a different document. If no
            // module has family DOC, SelectSingleNode returns null and ImportNode throws.
            XmlNode module = target.DocumentElement.AppendChild(target.ImportNode(install.SelectSingleNode("/install/module[@family='DOC']"), true));
            foreach (var value in new[] { "language=ENG", "chm=help.chm", "clientuse=chm", "apachedir=", "accesspath=http://localhost/AdxDoc_DOC1", "clientwebaccessurl=" })
            {
                module.AppendChild(target.CreateElement("doc.files." + value.Split('=')[0])).InnerText = value.Split('=')[1];
            }
            string file = Path.Combine(folder, "doc-target.xml");
            target.Save(file);
            return file;
        }

        [Fact]
        public void DocumentationModuleShowsDoc1AndOpensItsPanelsAndConfigurator()
        {
            var console = Harness.StartConsole();
            try
            {
                // Single fails the test unless exactly one loaded module is a ModuleDocumentation.
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleDocumentation>().Single();
                Assert.Equal("Documentation", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                var element = module.DocumentationScopePane.Elements.Single();
                Assert.Contains("DOC1", element.ElementText);
                // The scope element's Tag carries the server's XmlDocument, which both panel
                // loaders below take.
                var server = (XmlDocument)element.Tag;

                // The server panel lists the dictionary's parameters with the host's values and the defaults.
                module.DocumentationCtrl.LoadDocumentationServerResultPane(server);
                var panel = Assert.IsType<DocumentationServerPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var composant = panel.Controls.Find("adxComposant1", true).OfType<AdxComposant>().Single();
                Assert.Equal("ENG", composant.GetValue("doc.files.language"));
                Assert.Equal("UNIX", composant.GetValue("component.doc.platform"));

                module.DocumentationCtrl.LoadDocsPublicationsResultPane(server);
                Assert.IsType<DocumentationPublicationsPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));

                // Configuring with an Apache folder adds the documentation's alias to httpd.conf (Apache is not
                // restarted on Unix: a warning) and records the web address, built from its port, on the host.
                string apache = NewFolder();
                Directory.CreateDirectory(Path.Combine(apache, "conf"));
                File.WriteAllText(Path.Combine(apache, "conf", "httpd.conf"), "Listen 8080\n");
                var doc = new XmlDocument();
                // The configurator works on a copy of the server's first module element. Its
                // apachedir points at the temporary Apache folder and its accesspath is empty.
                doc.LoadXml(server.DocumentElement.SelectSingleNode("./module").OuterXml);
                foreach (var value in new[] { "language=ENG", "chm=help.chm", "apachedir=" + apache, "accesspath=", "clientwebaccessurl=" })
                {
                    doc.DocumentElement.AppendChild(doc.CreateElement("doc.files." + value.Split('=')[0])).InnerText = value.Split('=')[1];
                }
                var configurator = new DocConfigurator(doc, "config", null, module.DocumentationCtrl, Config.GetConfig(module.ModuleName));
                configurator.LaunchConfigurator();
                // The status of each progress step is compared in document order, so adding or
                // reordering steps changes this list.
                Assert.Equal(new[] { "warn", "ok", "ok" }, configurator.XmlProgress.SelectNodes("/progress/step/status").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Contains("Alias /AdxDoc_DOC1 \"" + Path.Combine(Harness.AdminHome, "DOC1") + "\"", File.ReadAllText(Path.Combine(apache, "conf", "httpd.conf")));
                // The host part of the address varies by machine, so [^<]+ matches any host. Port
                // 8080 comes from the Listen line written into httpd.conf above.
                Assert.Matches("<doc.files.clientwebaccessurl>http://[^<]+:8080/AdxDoc_DOC1</doc.files.clientwebaccessurl>", File.ReadAllText(Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml")));
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void LauncherConfiguresPublishesAndCompressesDoc1()
        {
            string target = WriteTarget(NewFolder());

            // Output holds both stdout and stderr, so a failing assertion shows everything the
            // launcher printed.
            var run = Harness.RunLauncher("LauncherDocumentation.exe", "-local -doc:" + target + " -config");
            Assert.True(run.ExitCode == 0, run.Output);
            Assert.Contains("<doc.files.chm>help.chm</doc.files.chm>", File.ReadAllText(Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml")));

            run = Harness.RunLauncher("LauncherDocumentation.exe", "-local -doc:" + target + " -solution:SOL1 -publish");
            Assert.True(run.ExitCode == 0, run.Output);
            // Publishing records the solution in DOC1's solutions.xml and names DOC1 in SOL1's
            // X3_PUB/solution.json. These checks run after -config, whose values are already on
            // the host.
            Assert.Contains("<solution name=\"SOL1\"", File.ReadAllText(Path.Combine(Harness.AdminHome, "DOC1", "solutions.xml")));
            Assert.Contains("DOC1", File.ReadAllText(Path.Combine(Harness.AdminHome, "SOL1", "X3_PUB", "solution.json")));

            // Compressing runs the Windows help compiler (hhc.exe) in each language folder on the host: a Unix
            // host cannot, which the launcher reports as a failed step.
            run = Harness.RunLauncher("LauncherDocumentation.exe", "-local -doc:" + target + " -compress");
            Assert.Equal(26, run.ExitCode);
            // The launcher prints the hhc.exe path with Windows separators, so the test matches
            // the backslash form even on Unix.
            Assert.Contains("ENG\\hhc.exe\" \"help.hhp\"", run.Output);
        }

        [Fact]
        public void LauncherSaysWhatIsWrong()
        {
            string target = WriteTarget(NewFolder());

            // The target file's module is DOC1, so asking for DOC9 makes the launcher stop with
            // exit code 70.
            var run = Harness.RunLauncher("LauncherDocumentation.exe", "-local -name:DOC9 -doc:" + target + " -config");
            Assert.Equal(70, run.ExitCode);
            Assert.Contains("name mismatch", run.Output);

            // A console list entry names the server but carries no values to configure.
            run = Harness.RunLauncher("LauncherDocumentation.exe", "-local -name:DOC1 -config");
            Assert.Equal(69, run.ExitCode);
            Assert.Contains("Target file is incomplete", run.Output);
        }
    }
}
