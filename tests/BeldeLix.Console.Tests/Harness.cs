using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

        /// <summary>The stand-in installation's admin home under AppData (the folder holding inst/adxinstalls.xml).</summary>
        public static string AdminHome => Path.GetDirectoryName(Path.GetDirectoryName(
            Directory.GetFiles(AppData, "adxinstalls.xml", SearchOption.AllDirectories).Single()));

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

            // The editor panels read the SciTE settings from resources/SCi beside the running exe,
            // which here is the test host, not bin/Console.exe.
            string settings = Path.Combine("resources", "SCi", "Configuration", "global.properties");
            string besideHost = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), settings);
            if (!File.Exists(besideHost))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(besideHost));
                File.Copy(Path.Combine(Bin, settings), besideHost);
            }
        }

        /// <summary>Starts the console as Main does with -local: splash (a fresh one per test), then the main form.</summary>
        public static System.Windows.Forms.Form StartConsole()
        {
            // The fonts of the consoles that earlier tests closed are left to the finalizer thread;
            // libgdiplus once aborted the test host ("double free or corruption" in GdipDeleteFont)
            // deleting one of them while a console was busy. They are finalized here, while nothing
            // else draws.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            BeldeLix.Console.Resources.Configuration.Config.LocalMode = true;
            var config = BeldeLix.Console.Resources.Configuration.Config.GetConfig("console");
            Type splash = typeof(Frm_principal).Assembly.GetType("BeldeLix.Console.FormComponents.FrmSplashscreen");
            splash.GetField("ms_frmSplash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            splash.GetMethod("ShowSplash").Invoke(null, null);
            var console = new Frm_principal(config);
            console.Show();
            return console;
        }

        /// <summary>Reads a private field of one of the program's objects.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs the static constructor above; call it first in each test class.</summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Runs a program to its end and returns its exit code and its output and errors. A program
        /// still running after five minutes is killed and its exit code is -1, so that a hang fails
        /// the test with what the program wrote instead of stopping the whole run.
        /// </summary>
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
                var output = process.StandardOutput.ReadToEndAsync();
                // A child that the program leaves running may hold the two streams open after it ends.
                if (!process.WaitForExit(300000))
                {
                    process.Kill();
                    return (-1, file + " " + arguments + ": still running after five minutes, killed");
                }
                System.Threading.Tasks.Task.WaitAll(new[] { output, errors }, 60000);
                return (process.ExitCode, (output.IsCompleted ? output.Result : "") + (errors.IsCompleted ? errors.Result : ""));
            }
        }

        /// <summary>A TCP port that is free on the loopback address.</summary>
        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts a stand-in program of bin/ under mono and waits until it prints <paramref name="ready"/>.</summary>
        public static Process StartStandIn(string arguments, string ready)
        {
            var started = new System.Threading.ManualResetEventSlim();
            var process = Process.Start(new ProcessStartInfo("mono", arguments) { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true });
            process.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains(ready)) started.Set(); };
            process.BeginOutputReadLine();
            if (!started.Wait(30000))
            {
                process.Kill();
                throw new TimeoutException("mono " + arguments + " does not print \"" + ready + "\"");
            }
            return process;
        }

        /// <summary>Starts the runtime's listener stand-in (bin/adxd.exe) for SOL1 on a port and waits until it listens.</summary>
        public static Process StartAdxd(int port)
        {
            return StartStandIn("adxd.exe -s SOL1 " + port, "listening on port " + port);
        }

        /// <summary>Runs one of the launchers of bin/ under mono, from bin/, with the stand-in APPDATA.</summary>
        public static (int ExitCode, string Output) RunLauncher(string exe, string arguments)
        {
            return Run("mono", exe + " -quiet " + arguments, Bin);
        }
    }
}
