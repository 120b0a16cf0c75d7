/*
 * Checks the shared file editor and directory viewer panels inside a running console. Each test
 * uses the single ModuleAdxAdmin module, the IServer that ServerProvider returns for its scope
 * pane's only element, and the module's configuration. Each test writes its files into a fresh
 * temporary folder, builds the panel on them, installs it with SetModulePanel and then inspects
 * named controls inside the panel. The tests cover line-end conversion on load and save, the lack
 * of a writing Save action for adxinstalls.xml, and listing and opening the files of a folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeldeLix.Console.AdxAdmin;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class ModulesCommonsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Harness.Init runs before every one.
        /// </summary>
        public ModulesCommonsTests()
        {
            Harness.Init();
        }

        /// <summary>
        /// Returns a new, empty folder under the system temp path; the GUID in N format (32 hex
        /// digits, no hyphens) gives each call its own folder, so no two tests share files.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "commons-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void FileEditorLoadsAFileOfTheServerAndSavesTheChangeBack()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleAdxAdmin>().Single();
                Config config = Config.GetConfig(module.ModuleName);
                // Here the scope element's Tag is a string, and ServerProvider turns it into the
                // IServer through which the panels read and write.
                IServer server = ServerProvider.GetServer((string)module.ModuleScopePane.Elements.Single().Tag, config);
                string file = Path.Combine(NewFolder(), "adxd.properties");
                // The file has LF line ends only, so the load below must show the conversion.
                File.WriteAllText(file, "port=1895\nuser=admin\n");

                var panel = new FileEditorPanel(module, file, server, config);
                Assert.True(console.SetModulePanel(panel));
                var editor = panel.Controls.Find("scintillaEditor", true).Single();
                // Each LF comes back as CRLF in the editor: port=1895\n is shown as port=1895\r\n.
                Assert.Equal("port=1895\r\nuser=admin\r\n", editor.Text);

                // A Unix host gets its LF line ends back.
                editor.Text = editor.Text.Replace("1895", "1896");
                // The save handler is called directly, with no sender.
                panel.ClickMnuSave(null, EventArgs.Empty);
                // Apart from the edited port, the file on disk has the same content it was written
                // with.
                Assert.Equal("port=1896\nuser=admin\n", File.ReadAllText(file));
                // A successful save clears the modified flag.
                Assert.False(panel.HasBeenModified);
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void FileEditorOffersNoSaveForTheMaskedInstallList()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleAdxAdmin>().Single();
                Config config = Config.GetConfig(module.ModuleName);
                IServer server = ServerProvider.GetServer((string)module.ModuleScopePane.Elements.Single().Tag, config);
                string file = Path.Combine(NewFolder(), "adxinstalls.xml");
                string content = "<install>\n<pwd>CRYPT:abc</pwd>\n</install>\n";
                File.WriteAllText(file, content);

                var panel = new FileEditorPanel(module, file, server, config);
                Assert.True(console.SetModulePanel(panel));
                // The editor shows the values masked; whatever the menu offers must not write that back.
                foreach (var entry in panel.ActionMenu.Where(m => m.Text == "Save"))
                {
                    // If the menu has no Save entry, the loop runs zero times, so the check below
                    // holds both when Save is absent and when it exists but leaves the file alone.
                    entry.Click();
                }
                // The file must keep its exact original text, CRYPT value included.
                Assert.Equal(content, File.ReadAllText(file));
            }
            finally
            {
                console.Dispose();
            }
        }

        [Fact]
        public void DirectoryViewerListsTheFilesOfAFolderAndOpensOne()
        {
            var console = (Frm_principal)Harness.StartConsole();
            try
            {
                var module = Harness.Field<SortedList>(console, "_lstModules").Values.OfType<ModuleAdxAdmin>().Single();
                Config config = Config.GetConfig(module.ModuleName);
                IServer server = ServerProvider.GetServer((string)module.ModuleScopePane.Elements.Single().Tag, config);
                string folder = NewFolder();
                File.WriteAllText(Path.Combine(folder, "run.sh"), "echo run\n");
                File.WriteAllText(Path.Combine(folder, "create.sql"), "select 1;\n");
                File.WriteAllText(Path.Combine(folder, "notes"), "n\n");
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                // ls -F marks the executable with "*"; the list shows and opens it by its real name.
                Assert.Equal(0, Harness.Run("chmod", "+x run.sh", folder).ExitCode);

                var panel = new DirectoryFileViewer(module, folder, server, config);
                Assert.True(console.SetModulePanel(panel));
                var list = panel.Controls.Find("listView1", true).OfType<ListView>().Single();
                var items = list.Items.Cast<ListViewItem>().ToArray();
                // Only the three files are listed, sorted by name; the sub directory does not
                // appear.
                Assert.Equal(new[] { "create.sql", "notes", "run.sh" }, items.Select(i => i.Text));
                // The image index of each item is checked in the same order as the names above.
                Assert.Equal(new[] { 2, 1, 0 }, items.Select(i => i.ImageIndex));
                // The Tag joins the folder and the name with a forward slash rather than
                // Path.Combine, and it uses the bare name run.sh.
                Assert.Equal(folder + "/run.sh", items[2].Tag);

                // Selecting the item is enough to load the file into the panel's editor, with its
                // LF ends shown as CRLF.
                items[2].Selected = true;
                Assert.Equal("echo run\r\n", Harness.Field<Control>(panel, "scintillaEditor").Text);
            }
            finally
            {
                console.Dispose();
            }
        }
    }
}
