/*
 * Runs the solution launcher with a port check against a temporary runtime target written for
 * SOL2, and expects exit code 26 with the port-in-use text; the target file is deleted in the
 * finally block whether or not the assertions pass.
 */
using System;
using System.IO;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class TextsTests
    {
        public TextsTests()
        {
            Harness.Init();
        }

        [Fact]
        public void LauncherVerifPortRefusesPortOfAnotherRuntimeWithItsText()
        {
            string host = Environment.MachineName;
            // A fresh GUID in the name gives each run its own target file, so repeated or parallel
            // runs never share one.
            string target = Path.Combine(Path.GetTempPath(), "texts-target-" + Guid.NewGuid().ToString("N") + ".xml");
            // A runtime SOL2 asking for port 1801, which SOL1's runtime already has.
            SolutionTests.WriteRuntimeTarget(target, "SOL2");
            try
            {
                var run = Harness.RunLauncher("LauncherSolution.exe", "-local -solution:SOL1 -host:" + host + " -target:" + target + " -VerifPort:1801");
                Assert.Equal(26, run.ExitCode);
                Assert.Contains("Port 1801 is already in use", run.Output);
            }
            finally
            {
                File.Delete(target);
            }
        }
    }
}
