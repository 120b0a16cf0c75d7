namespace BeldeLix.Console.Launcher
{
    using BeldeLix.Console.Modules;

    /// <summary>
    /// Stub class for launcher module
    /// </summary>
    public class CVirtualConsoleAlert : IConsoleAlert
    {
        /// <summary>
        /// Add a message within a window.
        /// </summary>
        /// <param name="pIcon">The Icon to present.</param>
        /// <param name="pstrMessage">The the message to write.</param>
        public void Alert(IConsoleAlertIcon pIcon, string pstrMessage) { }

        /// <summary>
        /// Close the Alert window.
        /// </summary>
        public void CloseAlert() { }
    }
}
