using System.Collections;
using System.Linq;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Solution.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class SolutionDataTests
    {
        public SolutionDataTests()
        {
            Harness.Init();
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
                scope.SolutionCtrl.LoadSolutionResultPane(solution);

                // The panel lists the database component's script and trace folders of solution.xml on its host.
                scope.SolutionCtrl.LoadScriptsResultPane(solution);
                var panel = Assert.IsType<SolutionSqlScriptsPanel>(Harness.Field<IModuleResultPane>(console, "_currentModuleResultPane"));
                var items = Harness.Field<ListView>(panel, "listView1").Items.Cast<ListViewItem>().ToArray();
                Assert.Equal(new[] { "create_db.log", "create_db.sh", "create_db.sql", "create_db.tra" }, items.Select(i => i.Text));

                items[2].Selected = true;
                Assert.Contains("CREATE DATABASE SOL1;", Harness.Field<Control>(panel, "scintillaEditor").Text);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
