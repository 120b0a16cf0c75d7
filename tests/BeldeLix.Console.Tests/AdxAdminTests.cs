/*
 * Starts the console through Harness and checks its administration-servers module from end to end.
 * The module is found among the console's loaded modules, and its scope pane holds one element for
 * this machine. Each of three loads through the scope pane's controller then replaces the
 * console's current result pane and pushes the matching toolbar button. xUnit builds a new
 * instance for each test, so Harness.Init runs before every test. The finally block disposes the
 * console even when an assertion fails.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using BeldeLix.Console.AdxAdmin;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class AdxAdminTests
    {
        public AdxAdminTests()
        {
            Harness.Init();
        }

        [Fact]
        public void AdxAdminModuleListsTheStandInServerAndOpensItsPanels()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                // _lstModules is a SortedList of the loaded modules; Single fails the test when
                // there is no ModuleAdxAdmin in it or more than one.
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleAdxAdmin>().Single();
                Assert.Equal("Administration servers", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                // One element per administration account: this machine, as adxaccounts.xml names it.
                var scope = (AdxAdminScopePane)module.ModuleScopePane;
                var element = scope.Elements.Single();
                Assert.Equal(Environment.MachineName, element.ElementText);
                // Selecting the element must report success before its Tag, the server name, is
                // used to open the panes.
                Assert.True(element.ModuleScopeElementSelect());
                string server = (string)element.Tag;
                string home = Harness.AdminHome;

                // The expected install path joins the admin home and the file with forward
                // slashes, so the panel's _strFile must be exactly that string.
                scope.AdxAdminCtrl.LoadAdxInstallEditResultPane(server);
                var installs = Assert.IsType<FileEditorPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Equal(home + "/inst/adxinstalls.xml", Harness.Field<string>(installs, "_strFile"));
                Assert.Contains("<install>", installs.Controls.Find("scintillaEditor", true).Single().Text);
                // Buttons 0, 1 and 2 match the installs, solutions and tmp loads in that order,
                // and each load must push its own button.
                Assert.True(module.ModuleToolBar[0].Pushed);

                scope.AdxAdminCtrl.LoadAdxLstSolsEditResultPane(server);
                var solutions = Assert.IsType<FileEditorPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Contains("<solution name=\"SOL1\"", solutions.Controls.Find("scintillaEditor", true).Single().Text);
                Assert.True(module.ModuleToolBar[1].Pushed);

                scope.AdxAdminCtrl.LoadAdxTmpEditResultPane(server);
                var tmp = Assert.IsType<DirectoryFileViewer>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Equal(home + "/tmp", Harness.Field<string>(tmp, "_strDirectory"));
                Assert.True(module.ModuleToolBar[2].Pushed);
                // Opening the tmp viewer must also release button 0, which the installs load
                // pushed.
                Assert.False(module.ModuleToolBar[0].Pushed);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
