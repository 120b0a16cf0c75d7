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
            ModulesCommonsTests.EditorSettingsBesideHost();
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Starts the console as Main does with -local: splash (a fresh one per test), then the main form.</summary>
        private static System.Windows.Forms.Form StartConsole()
        {
            Config.LocalMode = true;
            Config config = Config.GetConfig("console");
            Type splash = typeof(Frm_principal).Assembly.GetType("BeldeLix.Console.FormComponents.FrmSplashscreen");
            splash.GetField("ms_frmSplash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            splash.GetMethod("ShowSplash").Invoke(null, null);
            var console = new Frm_principal(config);
            console.Show();
            return console;
        }

        [Fact]
        public void AdxAdminModuleListsTheStandInServerAndOpensItsPanels()
        {
            var console = (Frm_principal)StartConsole();
            try
            {
                var module = Field<SortedList>(console, "_lstModules").Values.OfType<ModuleAdxAdmin>().Single();
                Assert.Equal("Administration servers", module.ModuleText);
                Assert.NotNull(module.ModuleIcon);

                // One element per administration account: this machine, as adxaccounts.xml names it.
                var scope = (AdxAdminScopePane)module.ModuleScopePane;
                var element = scope.Elements.Single();
                Assert.Equal(Environment.MachineName, element.ElementText);
                Assert.True(element.ModuleScopeElementSelect());
                string server = (string)element.Tag;
                string home = Path.GetDirectoryName(Path.GetDirectoryName(
                    Directory.GetFiles(Harness.AppData, "adxinstalls.xml", SearchOption.AllDirectories).Single()));

                scope.AdxAdminCtrl.LoadAdxInstallEditResultPane(server);
                var installs = Assert.IsType<FileEditorPanel>(Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Equal(home + "/inst/adxinstalls.xml", Field<string>(installs, "_strFile"));
                Assert.Contains("<install>", installs.Controls.Find("scintillaEditor", true).Single().Text);
                Assert.True(module.ModuleToolBar[0].Pushed);

                scope.AdxAdminCtrl.LoadAdxLstSolsEditResultPane(server);
                var solutions = Assert.IsType<FileEditorPanel>(Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Contains("<solution name=\"SOL1\"", solutions.Controls.Find("scintillaEditor", true).Single().Text);
                Assert.True(module.ModuleToolBar[1].Pushed);

                scope.AdxAdminCtrl.LoadAdxTmpEditResultPane(server);
                var tmp = Assert.IsType<DirectoryFileViewer>(Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                Assert.Equal(home + "/tmp", Field<string>(tmp, "_strDirectory"));
                Assert.True(module.ModuleToolBar[2].Pushed);
                Assert.False(module.ModuleToolBar[0].Pushed);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
