/*
 * Starts the console and its parts against the installation that Harness prepares, and checks what
 * a start brings: its texts, modules, servers and solution, the main window's saved size, local
 * commands and scripts, the installation forms, solution XML round trips and the named traces.
 * Each test class constructor touches Harness first, so APPDATA, HOME and the working folder are
 * set before any Config is read. Tests that open the main form take it from Harness.StartConsole
 * and dispose it in a finally block. Config.LocalMode and Trace.RunMode are static and shared by
 * all tests, which is why the assembly turns off test parallelism.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Traces;
using System.Windows.Forms;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class ConsoleStartTests
    {
        /// <summary>
        /// Touching Harness runs its static constructor once per test run; it has to run before
        /// Config reads APPDATA or HOME, and Init itself does nothing.
        /// </summary>
        public ConsoleStartTests()
        {
            Harness.Init();
        }

        [Fact]
        public void ConsoleStartsWithItsTextsModulesServerAndSolution()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                Config config = Config.GetConfig("console");
                // The default config home is bin/ because Harness resolves the program's
                // assemblies from there, and the user config home lies under the APPDATA that
                // Harness set.
                Assert.Equal(Harness.Bin, Config.DEFAULTCONFIGHOME);
                Assert.StartsWith(Harness.AppData, Config.CONFIGHOME);
                // The frmConsole key must resolve to the English title, so the text resources are
                // found from the working folder bin/.
                Assert.Equal("Configuration Console", ResourceHelper.GetText(config).GetText("frmConsole"));
                // StartConsole sets Config.LocalMode before building the form, and the title then
                // ends with this marker.
                Assert.EndsWith("-LOCALMODE", console.Text);

                // The seven modules of bin/modules, each with its English name and an icon.
                var modules = Harness.Field<SortedList>(console, "_lstModules").Values.Cast<IModule>().ToList();
                // The names are sorted ordinally because the SortedList's own key order is not
                // what is asserted; an extra or missing module fails this check.
                Assert.Equal(
                    new[] { "AdxAdmin", "Business_Objects", "Documentation", "JavaServer", "Report", "Solution", "Web" },
                    modules.Select(m => m.ModuleName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.All(modules, m => Assert.NotNull(m.ModuleIcon));
                // The display texts are sorted on their own, so they are not matched to the names
                // pairwise: 'Print servers' (Report) sorts before 'Solutions' here.
                Assert.Equal(
                    new[] { "Administration servers", "Business objects", "Documentation", "Java bridge", "Print servers", "Solutions", "Web servers" },
                    modules.Select(m => m.ModuleText).OrderBy(n => n, StringComparer.Ordinal));

                // The stand-in installation: this machine's administration account and its solution.
                Assert.Contains(Environment.MachineName, ServerProvider.GetCachedServerNameList(config).Cast<string>());
                // Single() needs exactly one ModuleSolution among the loaded modules; its solution
                // list is indexed by solution name.
                var solutions = modules.OfType<ModuleSolution>().Single().CAdxSolutionList;
                var solution = (IAdxSolution)solutions["SOL1"];
                // Only SOL1 may be in the console's list, so a test that adds a solution to
                // solutions.xml has to write the file back, as
                // LauncherConfiguresTheIdleDatabaseOfSol2 does.
                Assert.Equal(1, solutions.Count);
                Assert.Equal("Stand-in solution", solution.Label);
                Assert.Equal(Environment.MachineName, solution.Server);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void LocalAdministrationServerReportsThisMachinesPlatform()
        {
            // The accounts panel shows it, and runtimes take it over to choose shell or batch scripts.
            Config.LocalMode = true;
            Config config = Config.GetConfig("console");
            // The port, user and password strings are passed as given; the using block disposes
            // the client when the check ends.
            using (IAdxdWhat what = ClientBuilder.NewAdxdWhat(Environment.MachineName, "1895", Environment.UserName, "stand-in", config))
            {
                // The platform must be the Unix constant, so this test holds only on a Unix host,
                // as the bash, chmod and mono calls of the other tests also need.
                Assert.Equal(ConfigCST.CST_UNIX, what.Platform);
            }
        }

        [Fact]
        public void MainWindowOpensAtItsSavedSize()
        {
            // The size saved at the last close is the size the window opens at, not scaled again
            // by the form's font scaling on each start.
            SettingsHelper.Instance.SolutionMainPanelSize = new Size(1000, 700);
            // The setting is written before the form is built, so the form starts from 1000×700.
            var console = Harness.StartConsole();
            try
            {
                // Exact equality catches any scaling applied after the saved size: a 1.25 factor
                // would give 1250×875 instead.
                Assert.Equal(new Size(1000, 700), console.Size);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void MainWindowSavesItsSizeOnClose()
        {
            // The size saved at close is the one the next start opens at, so it is the whole window.
            SettingsHelper.Instance.SolutionMainPanelSize = new Size(1000, 700);
            var console = Harness.StartConsole();
            try
            {
                // Close runs the form's closing handling; the window opened at 1000×700, so the
                // setting must come back unchanged, not the size of some inner panel.
                console.Close();
                Assert.Equal(new Size(1000, 700), SettingsHelper.Instance.SolutionMainPanelSize);
            }
            finally
            {
                // Dispose after Close also runs when Close or the assertion throws.
                console.Dispose();
            }
        }

        [Fact]
        public void LocalCommandEndsWhenItWritesMuchToStandardError()
        {
            // More than a pipe holds goes to standard error before anything to standard output.
            Config.LocalMode = true;
            ISadFsq sadfsq = ClientBuilder.NewSadfsq(Environment.MachineName, "1895", Environment.UserName, "stand-in", Config.GetConfig("console"));
            string output = null, errors = null;
            // head writes 200000 zero bytes, tr turns them into x and sends them to standard
            // error, and only then does echo write to standard output; a reader that drained
            // output before errors would leave the child blocked on the full error pipe. The call
            // runs on a task so that a hang fails the test.
            var run = System.Threading.Tasks.Task.Run(() => sadfsq.RunCmd("head -c 200000 /dev/zero | tr '\\0' x >&2; echo done", out output, out errors));
            // Wait returns false after 60 seconds, which fails the test while the task may still
            // be running.
            Assert.True(run.Wait(60000));
            Assert.Equal("done", output);
            // The error text must be exactly 200000 characters, so nothing of it is lost, and the
            // output equals 'done' with no trailing line break.
            Assert.Equal(200000, errors.Length);
        }

        [Fact]
        public void LocalScriptFileRunsWithItsArguments()
        {
            Config.LocalMode = true;
            ISadFsq sadfsq = ClientBuilder.NewSadfsq(Environment.MachineName, "1895", Environment.UserName, "stand-in", Config.GetConfig("console"));
            string script = System.IO.Path.Combine(Harness.AppData, "arguments.sh");
            // The script prints its first and second arguments joined by a dash.
            System.IO.File.WriteAllText(script, "echo \"$1-$2\"\n");
            // Harness.Run makes the file executable before RunScriptFile starts it.
            Harness.Run("chmod", "+x " + script, Harness.AppData);
            // The argument string 'one two' must arrive as $1 and $2, so the script prints
            // 'one-two'.
            Assert.Equal(AdxServer.CST_RESPONSE_OK, sadfsq.RunScriptFile(script, "one two", out string output, out string errors));
            Assert.Equal("one-two", output);
        }

        [Fact]
        public void InstallationFormWithAStoredServerListsThroughTheCallersFilterAndDelegate()
        {
            Config.LocalMode = true;
            Config config = Config.GetConfig("console");
            // Both delegates return true and build items labelled C or S plus the name, so the
            // list texts show which caller delegate produced each entry.
            AdxFrmInstallation.GetItemComponentDelegate component = (IAdxComponent c, out ListViewItem item, out Icon icon, Config cfg) => { item = new ListViewItem("C " + c.Name); icon = null; return true; };
            AdxFrmInstallation.GetItemSolutionDelegate solution = (IAdxSolution s, out ListViewItem item, out Icon icon, Config cfg) => { item = new ListViewItem("S " + s.Name); icon = null; return true; };
            // With the type filter REPORT, the component form built for this machine must list
            // exactly EDT1 and EDT2, both passed through the component delegate.
            using (var form = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component, Environment.MachineName, component, new[] { "REPORT" }, null, false, true, config))
            using (var wizard = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Solution, solution, Environment.MachineName, config))
            {
                // The items are sorted ordinally because the order the form adds them in is not
                // asserted.
                Assert.Equal(new[] { "C EDT1", "C EDT2" }, Harness.Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal));
                // The solution wizard must list SOL1 and SOL2, both through the solution delegate.
                Assert.Equal(new[] { "S SOL1", "S SOL2" }, Harness.Field<ListView>(wizard, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void InstallationFormWithAStoredServerHasTheListColumnsAndTitles()
        {
            Config.LocalMode = true;
            Config config = Config.GetConfig("console");
            // The previous run mode is kept so the finally block can restore it for later tests.
            var before = Trace.RunMode;
            // The failed probe's error is traced instead of shown in a message box.
            Trace.RunMode = Trace.RunningMode.BatchMode;
            try
            {
                using (var listed = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component, Environment.MachineName, config))
                using (var failed = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Solution, "127.0.0.1", config))
                {
                    // The component list has 7 columns and the solution list 5, and the component
                    // form's title is the titCompoChoice text.
                    Assert.Equal(7, Harness.Field<ListView>(listed, "listView1").Columns.Count);
                    Assert.Equal(ResourceHelper.GetText(config).GetText("titCompoChoice"), Harness.Field<Label>(listed, "title").Text);
                    Assert.Equal(5, Harness.Field<ListView>(failed, "listView1").Columns.Count);
                }
            }
            finally
            {
                Trace.RunMode = before;
            }
        }

        [Fact]
        public void SolutionKeepsOneConnexionPerHostAndPort()
        {
            var solution = new SolutionXml();
            foreach (string port in new[] { "1801", "1801", "1802" })
            {
                // The first two connexions share host srv and port 1801, so the second is not
                // added; 1802 differs in port and is added.
                solution.AddConnexionIfNotExist(new ConnexionXml { Host = { Id = "srv" }, Port = { Id = port } });
            }
            // The result keeps insertion order, with one entry per host and port.
            Assert.Equal(new[] { "1801", "1802" }, solution.Connexions.Select(c => c.Port.Id));
        }

        [Fact]
        public void NamedTracesWriteTheirName()
        {
            Config.GetConfig("console");
            // Console output is caught in a StringWriter so the trace's line can be read back.
            var output = new System.IO.StringWriter();
            var before = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                new NamedConsoleTrace("db").Error("oops");
            }
            finally
            {
                // Console.Out is restored in finally so that a failing trace does not leave the
                // writer redirected for later tests.
                System.Console.SetOut(before);
            }
            // Each line is split on \n and one must start with the trace name and end with the
            // level and message; whatever lies between is not checked.
            Assert.Contains(output.ToString().Split('\n'), line => line.StartsWith("db - ") && line.EndsWith("ERROR - oops"));
            string file = System.IO.Path.Combine(Harness.AppData, "named.log");
            NamedFileTrace.getTrace(file, "db").Error("oops");
            // FileShare.ReadWrite lets the file be read while the trace may still hold it open for
            // writing.
            using (var reader = new System.IO.StreamReader(new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
            {
                Assert.StartsWith("db - ", reader.ReadToEnd());
            }
        }

        [Fact]
        public void DisposingANamedFileTraceLeavesTheSharedFileOpen()
        {
            Config.GetConfig("console");
            string file = System.IO.Path.Combine(Harness.AppData, "shared.log");
            // The first trace is disposed before the second one writes to the same file; if
            // disposing closed the shared file, the second write would be lost.
            NamedFileTrace.getTrace(file, "first").Dispose();
            NamedFileTrace.getTrace(file, "second").Error("kept");
            using (var reader = new System.IO.StreamReader(new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
            {
                // Contains, not StartsWith, because the line of the second trace need not be the
                // first in the file.
                Assert.Contains("second - ", reader.ReadToEnd());
            }
        }

        [Fact]
        public void SolutionReloadTakesTheNewComponentsAsItsShortcuts()
        {
            // The second load has another main runtime, not named like the solution, and no Syracuse.
            string Module(string name, string family, string type, string port) =>
                "<module name='" + name + "' family='" + family + "' type='" + type + "'><runtime.adxd.adxport>" + port + "</runtime.adxd.adxport></module>";
            var solution = new CAdxSolution(Config.GetConfig("console"));
            // One CAdxSolution loads two documents in turn: the first has runtime S on port 1801
            // and a SYRACUSE module, the second only runtime R2 on port 1802.
            foreach (string runtime in new[] { Module("S", "RUNTIME", "MAIN", "1801") + Module("S", "SYRACUSE", "X", ""), Module("R2", "RUNTIME", "MAIN", "1802") })
            {
                var xml = new System.Xml.XmlDocument();
                xml.LoadXml("<solution name='S'>" + Module("S", "APPLICATION", "X3", "") + Module("S", "DATABASE", "SQLSERVER", "") + runtime + "</solution>");
                // Each load shares the APPLICATION and DATABASE modules of solution S; only the
                // runtime part changes between loads.
                solution.FromXml(xml);
            }
            // The second load has to replace what the first one set: main runtime R2, no Syracuse,
            // and mainport taken from R2's adxport 1802.
            Assert.Equal("R2", solution.DefaultMainRuntimeComponent.Name);
            Assert.Null(solution.ComponentSyracuse);
            Assert.Equal("1802", solution.ToXml().DocumentElement.GetAttribute("mainport"));
        }

        [Fact]
        public void SolutionDefinitionReadsBackItsLabelAndComment()
        {
            Config config = Config.GetConfig("console");
            // Label and Comment hold &, < and >, which must be escaped when written and restored
            // when read back.
            var solution = new CAdxSolution("S", config) { Type = "X3", Label = "R&D <test>", Comment = "a & b > c", Server = "srv", ConfigPath = "/opt/S" };
            var copy = new CAdxSolution(solution.ToXmlDef(), config);
            Assert.Equal("R&D <test>", copy.Label);
            Assert.Equal("a & b > c", copy.Comment);
            // The list starts from an empty XmlDocument, and SOL is added by name before its XML
            // is read back into a new list.
            var list = new CAdxSolutionList(new System.Xml.XmlDocument(), config);
            list.Add("S", solution);
            Assert.Equal("R&D <test>", ((IAdxSolution)new CAdxSolutionList(list.ToXml(), config)["S"]).Label);
        }

        [Fact]
        public void ModuleHeaderClickWithNoSelectedNodeKeepsItsModuleActive()
        {
            var console = Harness.StartConsole();
            try
            {
                // The open Solutions panel, with SOL1 in its focused tree, loses its selection.
                var panel = Harness.Field<Control>(console, "_leftPanel").Controls.OfType<BeldeLix.Console.Components.ConsoleModuleComp>().Single(p => p.ModuleName == "Solution");
                Harness.Field<TreeView>(panel, "treeView1").SelectedNode = null;
                // Button1_Click is private, so it is invoked by reflection with a null sender;
                // with no selected node it must leave Solution as the current module.
                typeof(BeldeLix.Console.Components.ConsoleModuleComp).GetMethod("Button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });
                Assert.Equal("Solution", Harness.Field<IModule>(console, "_currentModule").ModuleName);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
