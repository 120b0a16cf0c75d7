namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// Exit codes of LauncherSolution, the same numbers as the other launchers use: 26 an
    /// execution error, 69 a value missing from the command line, 70 a wrong format or an
    /// inconsistent target, 21 a parameter naming something that does not exist. OK and
    /// ConfigureSucceededWithWarning are the step status ranks that MonitorConfigurator returns
    /// (ok = 2, warn = 3).
    /// </summary>
    internal static class CExitCode
    {
        public const int OK = 2;
        public const int ConfigureSucceededWithWarning = 3;
        public const int ConfigureFolderConfigurationFailed = 26;

        public const int EXITCODE_USAGE = 26;
        public const int EXITCODE_CMDLINE = 69;
        public const int EXITCODE_FORMATERROR = 70;
        public const int EXITCODE_PARAMETER = 21;

        public const int CST_RC_KO_EXECUTION = 26;
        public const int CST_RC_KO_INCONSISTENCY = 70;
    }

    /// <summary>
    /// Worst step status of a configurator run, as MonitorConfigurator returns it.
    /// </summary>
    internal enum AdxResult
    {
        AdxResultOk = 2,
        AdxResultWarningExit = 3,
        AdxResultError = 4
    }

    internal enum CST_CONSOLE_RETURN
    {
        CST_CONSOLE_EXIT_ERROR = 26
    }

    /// <summary>
    /// Return code of SolutionCtrl.CreateSolutionFromTarget when the solution was created.
    /// </summary>
    internal static class CSolCST
    {
        public const int CST_RC_OK = 0;
    }

    /// <summary>
    /// Levels of the -database switch: 1 generates the scripts, 2 runs them, 3 does both.
    /// </summary>
    internal static class ConfigureDbType
    {
        public const int GENERATION = 1;
        public const int EXECUTION = 2;
        public const int FULL = 3;
    }
}
