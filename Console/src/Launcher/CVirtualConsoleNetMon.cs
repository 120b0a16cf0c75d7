namespace BeldeLix.Console.Launcher
{
    using BeldeLix.Console.Modules;

    /// <summary>
    /// Stub class for launcher module
    /// </summary>
    public class CVirtualConsoleNetMon : IConsoleNetActivityMonitor
    {
        /// <summary>
        /// Show monitor
        /// </summary>
        /// <param name="pstrMessage"></param>
        public void ShowMonitor(string pstrMessage)
        {
        }

        /// <summary>
        /// Hide monitor
        /// </summary>
        public void HideMonitor()
        {
        }
   }
}
