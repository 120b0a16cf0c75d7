using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

// The program keeps its settings in static state (Config), so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BeldeLix.Console.Tests
{
    /// <summary>
    /// The built program in the repo's bin/ folder, as the tests reach it. Its assemblies are loaded
    /// from bin/ and bin/modules (not copied beside the tests), so Config sees bin/ as the exe folder
    /// and bin/modules as the modules folder. A fresh APPDATA, made by the stand-in installation's
    /// own script, holds the stand-in installation, and HOME points the console's config home at
    /// the account and module lists that the script copies beside it.
    /// </summary>
    public static class Harness
    {
        public static readonly string Root;
        public static readonly string Bin;
        public static readonly string AppData;

        static Harness()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "BeldeLixConsole.sln")))
            {
                dir = dir.Parent;
            }
            Root = dir.FullName;
            Bin = Path.Combine(Root, "bin");
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                foreach (string folder in new[] { Bin, Path.Combine(Bin, "modules") })
                {
                    foreach (string ext in new[] { ".dll", ".exe" })
                    {
                        string path = Path.Combine(folder, name + ext);
                        if (File.Exists(path))
                        {
                            return Assembly.LoadFrom(path);
                        }
                    }
                }
                return null;
            };

            AppData = Run("bash", "stubs/adxadmin-home/appdata.sh", Root).Output.Trim();
            Environment.SetEnvironmentVariable("APPDATA", AppData);
            Environment.SetEnvironmentVariable("HOME", AppData);
            string configHome = Path.Combine(AppData, ".contoso", "console");
            Directory.CreateDirectory(configHome);
            foreach (string file in Directory.GetFiles(Path.Combine(AppData, "console")))
            {
                File.Copy(file, Path.Combine(configHome, Path.GetFileName(file)), true);
            }
            // log4net.xml and the splash are read from the working folder.
            Environment.CurrentDirectory = Bin;
        }

        /// <summary>Runs the static constructor above; call it first in each test class.</summary>
        public static void Init()
        {
        }

        /// <summary>Runs a program to its end and returns its exit code and its output and errors.</summary>
        public static (int ExitCode, string Output) Run(string file, string arguments, string workingFolder)
        {
            var start = new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = workingFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output + errors.Result);
            }
        }

        /// <summary>Runs one of the launchers of bin/ under mono, from bin/, with the stand-in APPDATA.</summary>
        public static (int ExitCode, string Output) RunLauncher(string exe, string arguments)
        {
            return Run("mono", exe + " -quiet " + arguments, Bin);
        }
    }
}
