namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// Niveau de messages consoles
    /// </summary>
    public enum IConsoleAlertIcon
    {
        /// <summary>
        /// Level used to pick the icon of a console alert.
        /// </summary>
        Error,
        Info,
        Warning,
        Wait
    }
}
