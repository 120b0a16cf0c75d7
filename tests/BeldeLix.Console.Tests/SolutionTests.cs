/*
 * Drives the console's Solution module and the LauncherSolution launcher against SOL1 and SOL2 of
 * the installation that Harness prepares under APPDATA. Form tests take the main form from
 * Harness.StartConsole, find the single ModuleSolution and call its scope pane's SolutionCtrl to
 * load panels, configurators and forms, reading private fields through Harness.Field. Launcher
 * tests run bin/LauncherSolution.exe under mono through Harness.RunLauncher and check its exit
 * code, its output and the files it writes. Sol1SolutionXml locates SOL1's folder, which
 * WriteRuntimeTarget and most tests use as its configpath. All tests share one APPDATA, so tests
 * that change solutions.xml, ebin scripts or temporary targets put them back or delete them in
 * finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Solution.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class SolutionTests
    {
        public SolutionTests()
        {
            // Harness's static constructor must run before any Config is read; Init only triggers
            // it.
            Harness.Init();
        }

        /// <summary>SOL1's solution.xml in the stand-in installation (its folder is the solution's configpath).</summary>
        internal static string Sol1SolutionXml()
        {
            // Single() needs exactly one solution.xml under APPDATA whose folder is named SOL1; a
            // second match throws.
            return Directory.GetFiles(Harness.AppData, "solution.xml", SearchOption.AllDirectories)
                .Single(f => Path.GetFileName(Path.GetDirectoryName(f)) == "SOL1");
        }

        /// <summary>Writes a launcher target file naming solution <paramref name="name"/> in SOL1's folder, with its main runtime on this machine and port 1801.</summary>
        internal static void WriteRuntimeTarget(string file, string name)
        {
            // The written file holds one RUNTIME MAIN module on this machine with adxport 1801 and
            // SOL1's folder as configpath, whatever name is given; with name SOL1 it begins
            // <solution name="SOL1" type="X3">.
            string host = Environment.MachineName;
            File.WriteAllText(file,
                "<solution name=\"" + name + "\" type=\"X3\"><servername>" + host + "</servername><configpath>" + Path.GetDirectoryName(Sol1SolutionXml()) + "</configpath>" +
                "<module name=\"" + name + "\" family=\"RUNTIME\" type=\"MAIN\"><component.runtime.servername>" + host + "</component.runtime.servername>" +
                "<runtime.adxd.adxport>1801</runtime.adxd.adxport></module></solution>");
        }

        [Fact]
        public void SolutionModuleShowsSol1AndOpensItsPanels()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                // The scope pane lists one solution element, and its Tag carries the solution
                // object.
                var element = scope.Elements.Single();
                Assert.Contains("[ID : SOL1]", element.ElementText);
                var solution = (IAdxSolution)element.Tag;

                // The solution node reads the solution.xml of the installation and the dictionaries
                // (resources/dictionary) of its components, and gets one child per component.
                scope.SolutionCtrl.LoadSolutionResultPane(solution);
                // LoadSolutionResultPane makes SolutionMainPanel the console's current result
                // pane.
                var main = Assert.IsType<SolutionMainPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                // Column 1 of each component row holds the family, and the rows must follow
                // solution.xml's module order.
                var components = Harness.Field<ListView>(main, "lvComponents").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text);
                // The Web and Documentation modules' tests publish WEB and DOC into it when they run first.
                var families = XDocument.Load(Sol1SolutionXml()).Root.Elements("module").Select(m => (string)m.Attribute("family")).ToArray();
                // Only the first three families are fixed; WEB and DOC may follow, so the expected
                // list is read from the file rather than written out.
                Assert.Equal(new[] { "APPLICATION", "RUNTIME", "DATABASE" }, families.Take(3));
                Assert.Equal(families, components);
                // The element gets one child per module of solution.xml.
                Assert.Equal(families.Length, ((CModuleScopeElement)element).Childs.Length);

                // Each loader is paired with the exact panel type it must make current; each call
                // replaces the pane left by the one before.
                var loaders = new (Action<IAdxSolution> Load, Type Panel)[]
                {
                    (scope.SolutionCtrl.LoadPropertiesResultPane, typeof(SolutionPropertiesPanel)),
                    (scope.SolutionCtrl.LoadFoldersResultPane, typeof(SolutionFoldersPanel)),
                    (scope.SolutionCtrl.LoadRuntimesResultPane, typeof(SolutionRuntimesPanel)),
                    (scope.SolutionCtrl.LoadLinkedResultPane, typeof(SolutionLinkedServersPanel)),
                    (scope.SolutionCtrl.LoadSyracusesResultPane, typeof(SolutionSyracusesPanel)),
                    (scope.SolutionCtrl.LoadScriptsResultPane, typeof(SolutionSqlScriptsPanel)),
                    (scope.SolutionCtrl.LoadMaintenanceResultPane, typeof(SolutionMaintenance)),
                };
                foreach (var (load, panel) in loaders)
                {
                    load(solution);
                    Assert.IsType(panel, Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                }
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void LauncherGeneratesRuntimeScriptForTargetFileAndRejectsMissingValue()
        {
            string host = Environment.MachineName;
            // A fresh temporary folder named by a Guid in N format keeps runs apart; the finally
            // block deletes it with its contents.
            string work = Path.Combine(Path.GetTempPath(), "solution-launcher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string target = Path.Combine(work, "target.xml");
                WriteRuntimeTarget(target, "SOL1");
                // The target path is passed unquoted and ends with a space, so the option that
                // follows is a separate argument.
                string common = "-local -solution:SOL1 -host:" + host + " -target:" + target + " ";

                // The whole -generatescript option is in double quotes so that
                // family=...;destination=... reaches the launcher as one argument.
                var run = Harness.RunLauncher("LauncherSolution.exe", common + "\"-generatescript:family=RUNTIME;destination=" + work + "\"");
                // run.Output is the assertion's message, so a failing launcher shows what it
                // wrote.
                Assert.True(run.ExitCode == 0, run.Output);
                // The shell script must name the XML written beside it as target, in single
                // quotes, followed by -main.
                Assert.Contains("-target:'" + Path.Combine(work, "x3ConfigureRUNTIME.xml") + "' -main", File.ReadAllText(Path.Combine(work, "x3ConfigureRUNTIME.sh")));
                // The generated XML carries port 1801 from the target file.
                Assert.Contains("<runtime.adxd.adxport>1801</runtime.adxd.adxport>", File.ReadAllText(Path.Combine(work, "x3ConfigureRUNTIME.xml")));

                // An empty value after -generatescript: must end the launcher with exit code 26
                // and this message.
                run = Harness.RunLauncher("LauncherSolution.exe", common + "-generatescript:");
                Assert.Equal(26, run.ExitCode);
                Assert.Contains("Null value for GenerateScriptFlag not allowed", run.Output);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void LauncherConfiguresTheMainRuntimeAndWritesItsProfile()
        {
            string configPath = Path.GetDirectoryName(Sol1SolutionXml());
            string host = Environment.MachineName;
            // The target lives in the temporary folder under a Guid name and is deleted in
            // finally.
            string target = Path.Combine(Path.GetTempPath(), "solution-main-" + Guid.NewGuid().ToString("N") + ".xml");
            WriteRuntimeTarget(target, "SOL1");
            try
            {
                // The listener's service steps end with a warning here (no systemctl); the client
                // check runs the SQL Server tools folder's "sqlcmd -?" before .profile is written.
                var run = Harness.RunLauncher("LauncherSolution.exe", "-local -solution:SOL1 -host:" + host + " -target:" + target + " -main");
                Assert.True(run.ExitCode == 0, run.Output);
                // The launcher writes .profile into the runtime folder under SOL1's configpath.
                string profile = File.ReadAllText(Path.Combine(configPath, "runtime", ".profile"));
                // Each value must end in a bare \n, so the profile has Unix line breaks; EXE_OSQL
                // points to osql under configpath/mssql-tools/bin.
                Assert.Contains("EXE_OSQL=\"" + Path.Combine(configPath, "mssql-tools", "bin", "osql") + "\"\n", profile);
                Assert.Contains("REP_DAT=" + Path.Combine(configPath, "database", "data") + "\n", profile);
                // The installation list under the admin home must hold exactly one RUNTIME module
                // named SOL1, now marked active.
                var runtime = XDocument.Load(Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml")).Root.Elements("module").Single(m => (string)m.Attribute("family") == "RUNTIME" && (string)m.Attribute("name") == "SOL1");
                Assert.Equal("active", (string)runtime.Element("component.runtime.installstatus"));

                // A target with no main runtime gets a default one, which is then configured.
                File.WriteAllText(target, "<solution name=\"SOL1\" type=\"X3\"><servername>" + host + "</servername><configpath>" + configPath + "</configpath></solution>");
                // The same options run again on the rewritten target, which has no module at all.
                run = Harness.RunLauncher("LauncherSolution.exe", "-local -solution:SOL1 -host:" + host + " -target:" + target + " -main");
                Assert.True(run.ExitCode == 0, run.Output);
            }
            finally
            {
                File.Delete(target);
            }
        }

        [Fact]
        public void FolderCopyExportsSol1AndImportsItUnderTheNewName()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                // The configuration is the one named after the module, as both configurators below
                // need it.
                var config = Resources.Configuration.Config.GetConfig(module.ModuleName);
                var solution = (IAdxSolution)scope.Elements.Single().Tag;
                Assert.True(scope.SolutionCtrl.LoadSolution(solution));
                // The same runtime XML feeds the export and the import.
                var runtime = solution.ComponentRuntimeMain.ToXml();

                // As the Folders panel's Copy joins them: the export of SOL1 into a saved folder
                // moved to the new folder, then the import of that saved folder as COPY1.
                var export = new Solution.Configurators.FolderConfigurator(solution, solution, runtime, 2, false, false, false, "SOL1", null, "COPY1", "", "SVGCOPY", true, false, 1, config);
                // The import's arguments repeat COPY1 and SVGCOPY, so it reads the saved folder
                // that the export wrote.
                string[] args = { "/IMPFLD", "COPY1", "SVGCOPY", "false", "", "", "", "admin", "admin", "", "", "COPY1", "", "false", "false", "False", "1" };
                var import = new Solution.Configurators.ApplicationConfigurator(solution, solution.ComponentApplication.ToXml(), runtime, args, scope.SolutionCtrl, config);
                // The order matters: the import reads what the export left, so a failing export
                // fails the test before the import runs.
                foreach (Configuration.IAdxConfigurator step in new Configuration.IAdxConfigurator[] { export, import })
                {
                    Assert.True(step.LaunchPreAction(null));
                    step.LaunchConfigurator();
                    // Every status node under /progress/step must read ok after each step.
                    Assert.All(step.XmlProgress.SelectNodes("/progress/step/status").Cast<System.Xml.XmlNode>(), s => Assert.Equal("ok", s.InnerText));
                }

                // The runtime's valfil wrote the table's rows into the saved folder, and loaded
                // them into the new folder's table.
                string sol1 = Path.GetDirectoryName(Sol1SolutionXml());
                // The source rows are those of SOL1's TABLE1 in the database data folder.
                string rows = File.ReadAllText(Path.Combine(sol1, "database", "data", "SOL1.TABLE1.dat"));
                string saved = Path.Combine(sol1, "COPY1", "SVGCOPY");
                // The saved folder lies in SOL1's folder under COPY1/SVGCOPY and holds TABLE1.dat
                // with the same rows.
                Assert.Equal(rows, File.ReadAllText(Path.Combine(saved, "TABLE1.dat")));
                // The new folder's table file, named COPY1.TABLE1.dat, must hold the same rows
                // again.
                Assert.Equal(rows, File.ReadAllText(Path.Combine(sol1, "database", "data", "COPY1.TABLE1.dat")));

                // The local server joins the import script with the Unix line break and separator.
                string script = File.ReadAllText(Directory.GetFiles(Harness.AppData, "valfil_COPY1.sh", SearchOption.AllDirectories).Single());
                // The line must be exactly 'valfil -s -n COPY1 COPY1.' followed by the saved
                // folder's path and '/TABLE1', between two \n breaks.
                Assert.Contains("\nvalfil -s -n COPY1 COPY1." + saved + "/TABLE1\n", script);
                // No carriage return anywhere, so no line was joined with a Windows break.
                Assert.DoesNotContain("\r", script);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void LauncherSavesEmbeddedSqlCertificateScript()
        {
            string configPath = Path.GetDirectoryName(Sol1SolutionXml());
            string host = Environment.MachineName;
            string work = Path.Combine(Path.GetTempPath(), "solution-sqlcert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string target = Path.Combine(work, "target.xml");
                // The target has no modules, only server name and configpath; the script to save
                // does not depend on them.
                File.WriteAllText(target, "<solution name=\"SOL1\" type=\"X3\"><servername>" + host + "</servername><configpath>" + configPath + "</configpath></solution>");
                // The out folder does not exist yet; the launcher must create it.
                string output = Path.Combine(work, "out");

                // The script is the resource embedded in the console's assembly, saved into a folder the run creates.
                var run = Harness.RunLauncher("LauncherSolution.exe", "-local -solution:SOL1 -host:" + host + " -target:" + target + " \"-generatescript:family=SQLCERTIFICATE;destination=" + output + "\"");
                Assert.True(run.ExitCode == 0, run.Output);
                // The saved file must equal the source file of the repo's Console/src/Comm folder,
                // and Single() requires exactly one .ps1 in the output.
                Assert.Equal(File.ReadAllText(Path.Combine(Harness.Root, "Console", "src", "Comm", "_sqlCertManager.ps1")),
                    File.ReadAllText(Directory.GetFiles(output, "*.ps1").Single()));
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void LauncherConfiguresTheIdleDatabaseOfSol2()
        {
            // SOL2's folder lies under the admin home of the installation.
            string configPath = Path.Combine(Harness.AdminHome, "SOL2");
            string host = Environment.MachineName;
            string target = Path.Combine(Path.GetTempPath(), "solution-database-" + Guid.NewGuid().ToString("N") + ".xml");
            // The launcher adds SOL2 to the console's list, where the other tests count SOL1 alone.
            string consoleList = Path.Combine(Harness.AppData, ".contoso", "console", "solutions.xml");
            // The list's text is kept so the finally block can write it back, since the launcher
            // adds SOL2 to it.
            string solutions = File.ReadAllText(consoleList);
            try
            {
                // The target file names SOL2 and gives the values of its database (those of its solution.xml).
                var database = XDocument.Load(Path.Combine(configPath, "solution.xml")).Root.Elements("module").Single(m => (string)m.Attribute("family") == "DATABASE");
                // The database element already has a parent, so LINQ to XML adds a copy of it to
                // the new document and SOL2's file stays as it was.
                new XElement("solution", new XAttribute("name", "SOL2"), new XAttribute("type", "X3"),
                    new XElement("servername", host), new XElement("configpath", configPath), database).Save(target);

                // The -database option value is passed as given.
                var run = Harness.RunLauncher("LauncherSolution.exe", "-local -solution:SOL2 -host:" + host + " -target:" + target + " -database:3");
                Assert.True(run.ExitCode == 0, run.Output);
                string scripts = Path.Combine(configPath, "database", "scripts");
                // The generated shell script runs sqlcmd from a bin folder with -b and -S on this
                // machine.
                Assert.Contains("/bin/sqlcmd\" -b -S \"" + host + "\"", File.ReadAllText(Path.Combine(scripts, "create_db.sh")));
                Assert.Contains("CREATE DATABASE [$(DBNAME)]", File.ReadAllText(Path.Combine(scripts, "create_db.sql")));
                // The run leaves its trace in the database traces folder.
                Assert.True(File.Exists(Path.Combine(configPath, "database", "traces", "create_db.log")));
                // Both the installation list and SOL2's solution.xml must mark SOL2's database
                // component active.
                foreach (string file in new[] { Path.Combine(Harness.AdminHome, "inst", "adxinstalls.xml"), Path.Combine(configPath, "solution.xml") })
                {
                    var component = XDocument.Load(file).Root.Elements("module").Single(m => (string)m.Attribute("name") == "SOL2" && (string)m.Attribute("family") == "DATABASE");
                    Assert.Equal("active", (string)component.Element("component.database.installstatus"));
                }
            }
            finally
            {
                File.WriteAllText(consoleList, solutions);
                File.Delete(target);
            }
        }

        [Fact]
        public void LauncherChecksTheSqlServerSuperAdminOfSol1AndRejectsMissingTarget()
        {
            string common = "-local -solution:SOL1 -host:" + Environment.MachineName + " ";

            // SOL1's solution.xml serves as the target file: the check asks SOL1's SQL Server client
            // for the status of database master (exit 26 when it is not online).
            var run = Harness.RunLauncher("LauncherSolution.exe", common + "-target:" + Sol1SolutionXml() + " -VerifSA:2");
            // With SOL1's own solution.xml as target, the check must pass with exit code 0.
            Assert.True(run.ExitCode == 0, run.Output);

            // Without -target the launcher must end with exit code 69 and ask for /solutioninfo.
            run = Harness.RunLauncher("LauncherSolution.exe", common + "-VerifSA:2");
            Assert.Equal(69, run.ExitCode);
            Assert.Contains("You need to specify a parameter /solutioninfo", run.Output);
        }

        [Fact]
        public void RuntimesPanelReadsTechnicalVersionFromRuntime()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                var solution = (IAdxSolution)scope.Elements.Single().Tag;
                // The solution result pane is loaded first so that the controller has the solution
                // loaded.
                scope.SolutionCtrl.LoadSolutionResultPane(solution);

                // The Runtimes panel's Technical version runs "<runtime path>/bin/lornetro -v" on the runtime's host.
                Assert.True(scope.SolutionCtrl.GetRuntimeVersion(solution.ComponentRuntimeMain, out string version, true, BeldeLix.Console.Resources.Configuration.Config.GetConfig("solution")));
                Assert.Equal("Version 12.0.0", version.Trim());
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void DistantFolderWizardGoesFromTheSolutionListToTheSourceFolders()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                var config = Resources.Configuration.Config.GetConfig(module.ModuleName);
                // The wizard brings a folder of another solution into the panel's solution; here
                // that one is a copy of SOL1 named SOL2 (not in the stand-in) and the source is SOL1.
                var sol1 = (IAdxSolution)scope.Elements.Single().Tag;
                Assert.True(scope.SolutionCtrl.LoadSolution(sol1));
                // The target solution is a factory-built X3 solution read from SOL1's XML and
                // renamed, so it differs from SOL1 only by its name.
                var target = CAdxSolutionFactory.GetAdxSolutionFromType("X3", true, config).FromXml(sol1.ToXml());
                target.Name = "SOL2";
                var folders = new System.Xml.XmlDocument();
                // The folder list gives the target one folder, SOL2, in ENG.
                folders.LoadXml("<INFOFOLDERS><ACTUAL><FOLDER ID=\"SOL2\"><LANGS>ENG</LANGS></FOLDER></ACTUAL></INFOFOLDERS>");
                var wizard = new Solution.Forms.DistantFolderWizard(target, folders, scope.SolutionCtrl, config);

                // It opens on the solution list (step 6); Next with SOL1 chosen lists SOL1's folders (step 3).
                wizard.Show();
                // wizardFrame2 is read as object since only its own lvSolutions field is needed.
                var list = Harness.Field<ListView>(Harness.Field<object>(wizard, "wizardFrame2"), "lvSolutions");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "SOL1").Selected = true;
                // The button handlers are private, so they are invoked by reflection with a null
                // sender and empty arguments.
                Action<string> click = name => typeof(Solution.Forms.DistantFolderWizard).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(wizard, new object[] { null, EventArgs.Empty });
                click("ButtonNextClick");
                // Next from the solution list must reach step 3 and set SOL1 as the source
                // solution.
                Assert.Equal(3, Harness.Field<int>(wizard, "_stepIndex"));
                Assert.Equal("SOL1", wizard.SolAdxSrc.Name);

                // Back goes to the solution list; Back there clears the choice and the folder list and stays.
                click("ButtonBackClick");
                click("ButtonBackClick");
                Assert.Equal(6, Harness.Field<int>(wizard, "_stepIndex"));
                Assert.Null(wizard.SolAdxSrc);
                // The folder list of wizardFrame3 must also be emptied by the second Back.
                Assert.Empty(Harness.Field<ListView>(Harness.Field<object>(wizard, "wizardFrame3"), "lvFolders").Items);
                // The wizard is disposed before the console it was built from.
                wizard.Dispose();
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void SqlScriptsPanelListsTheDatabaseScriptsAndTracesAndOpensOne()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                var solution = (IAdxSolution)scope.Elements.Single().Tag;
                // The solution result pane is loaded first, so the controller holds the solution's
                // components.
                scope.SolutionCtrl.LoadSolutionResultPane(solution);

                // The panel lists the database component's script and trace folders of solution.xml on its host.
                scope.SolutionCtrl.LoadScriptsResultPane(solution);
                var panel = Assert.IsType<SolutionSqlScriptsPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var items = Harness.Field<ListView>(panel, "listView1").Items.Cast<ListViewItem>().ToArray();
                // The four files must come in this order: the .log, .sh, .sql and .tra of
                // create_db.
                Assert.Equal(new[] { "create_db.log", "create_db.sh", "create_db.sql", "create_db.tra" }, items.Select(i => i.Text));

                // Index 2 is create_db.sql by the order just asserted; selecting it loads the file
                // into the editor.
                items[2].Selected = true;
                // The editor control is read as a plain Control, and its Text holds the script's
                // content.
                Assert.Contains("CREATE DATABASE SOL1;", Harness.Field<Control>(panel, "scintillaEditor").Text);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void SolutionListThatFailedToLoadIsNotOverwrittenBySave()
        {
            var console = (Frm_principal)Harness.StartConsole();
            // The list lives in the console config home under APPDATA; its text is kept to restore
            // it in finally.
            string consoleList = Path.Combine(Harness.AppData, ".contoso", "console", "solutions.xml");
            string solutions = File.ReadAllText(consoleList);
            var runMode = Traces.Trace.RunMode;
            var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
            try
            {
                // A cut-off file fails to load (traced, not shown, in prompt mode) and leaves an
                // empty list; saving then must not write that empty list over the file.
                Traces.Trace.RunMode = Traces.Trace.RunningMode.PromptMode;
                // The last 20 characters are cut off, so the XML is no longer well formed.
                File.WriteAllText(consoleList, solutions.Substring(0, solutions.Length - 20));
                module.LoadSolutions();
                Assert.Equal(0, module.GetSolutionList().Count);
                module.SaveSolutions();
                // The file must still hold the cut-off text, byte for byte, after SaveSolutions.
                Assert.Equal(solutions.Substring(0, solutions.Length - 20), File.ReadAllText(consoleList));

                // Once the file loads again, saving writes it.
                File.WriteAllText(consoleList, solutions);
                // After the full file is written back, a load succeeds and the save must write
                // SOL1 again.
                module.LoadSolutions();
                module.SaveSolutions();
                Assert.Contains("<solution name=\"SOL1\"", File.ReadAllText(consoleList));
            }
            finally
            {
                // The run mode and the list file are restored for the tests that follow, then the
                // console is disposed.
                Traces.Trace.RunMode = runMode;
                File.WriteAllText(consoleList, solutions);
                console.Dispose();
            }
        }

        [Fact]
        public void SessionsOfAnApplicationAfter90Point23RunTheNewerScript()
        {
            var console = (Frm_principal)Harness.StartConsole();
            string ebin = null;
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleSolution>().Single();
                var scope = (SolutionScopePane)module.ModuleScopePane;
                var solution = (IAdxSolution)scope.Elements.Single().Tag;
                Assert.True(scope.SolutionCtrl.LoadSolution(solution));
                var runtime = solution.ComponentRuntimeMain;
                // The two scripts go into the runtime's ebin folder and are deleted in finally.
                ebin = Path.Combine(runtime.Path, "ebin");
                // The older script lists no session, the newer one (adm_ps_sql2) lists one.
                File.WriteAllText(Path.Combine(ebin, "adm_ps_sql"), "#!/bin/sh\n");
                File.WriteAllText(Path.Combine(ebin, "adm_ps_sql2"), "#!/bin/sh\necho \"12;SOL1;x;ADMIN;1801;elsewhere\"\n");
                // Harness.Run makes both scripts executable, from the ebin folder.
                Harness.Run("chmod", "+x adm_ps_sql adm_ps_sql2", ebin);

                // Each pair is an application version and the number of sessions expected: 90.22
                // gets none from adm_ps_sql; 90.23, 91.5 and 95.30 get one from adm_ps_sql2. 91.5
                // checks that the minor part is not compared alone, as 5 is below 23 while 91 is
                // above 90.
                foreach (var (version, users) in new[] { ("90.22", 0), ("90.23", 1), ("91.5", 1), ("95.30", 1) })
                {
                    // The version is written into the application component before each form is
                    // built, so each form reads its own version.
                    solution.ComponentApplication.SetOrAdd("component.application.version", version);
                    // A new sessions form is built for each version and disposed after its check.
                    var sessions = new Solution.Forms.Frm_Sessions(solution, runtime.ServerName, "1801", runtime.Path, scope.SolutionCtrl, runtime, Resources.Configuration.Config.GetConfig(module.ModuleName));
                    sessions.LoadListUsers();
                    // The message shows the version and the count found, so a failing case names
                    // itself.
                    Assert.True(sessions.NbUsers == users, version + ": " + sessions.NbUsers);
                    sessions.Dispose();
                }
            }
            finally
            {
                // ebin is null when the test failed before reading the runtime path, and there is
                // nothing to delete then.
                if (ebin != null)
                {
                    File.Delete(Path.Combine(ebin, "adm_ps_sql"));
                    File.Delete(Path.Combine(ebin, "adm_ps_sql2"));
                }
                console.Dispose();
            }
        }
    }
}
