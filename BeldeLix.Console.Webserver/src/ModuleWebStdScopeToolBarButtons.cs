namespace BeldeLix.Console.Webserver
{
    /// <summary>
    /// Standard toolbar buttons of the web module's scope pane
    /// </summary>
    public enum ModuleWebStdScopeToolBarButtons
    {
        /// <summary>
        /// Implicit values run zero to three; inserting a member shifts later buttons.
        /// </summary>
        Import,
        Del,
        Refresh,
        Help
    }
}
