namespace BeldeLix.Console.Documentation
{
    /// <summary>
    /// Exit codes of LauncherDocumentation, the same numbers as the other launchers use: 26 an
    /// execution or server error, 69 a value missing from the command line or the target file,
    /// 70 a target inconsistent with the host, 21 a solution the host does not have.
    /// </summary>
    internal enum CST_LAUNCHER_STATUS
    {
        NO_DATA = 21,
        SERVER_ERROR = 26,
        MISSING_INFO = 69,
        CONTEXT_ERROR = 70
    }
}
