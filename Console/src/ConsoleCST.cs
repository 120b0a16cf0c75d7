namespace BeldeLix.Console
{
    /// <summary>
    /// Constants of the console's main window.
    /// </summary>
    public static class ConsoleCST
    {
        /// <summary>
        /// Help file opened from the Help menu, and the topic it opens on.
        /// </summary>
        public const string CST_CONSOLE_HELP_RESSOURCE = Resources.Help.HelpObject.CST_HELP_DEFAULT_FILE;
        public const string CST_CONSOLE_HELP_HOME_URL = "CONSOLE/INDEX.htm";
    }
}
