namespace BeldeLix.Console.Launcher
{
    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.Modules;

    /// <summary>
    /// Stub class for launcher module
    /// </summary>
    public class CVirtualConsole : IConsole
    {
        /// <summary>
        /// Every member is a no-op or a fixed answer so that launchers can run without a window.
        /// Each read of FastDialog or NetMonitor returns a new stub.
        /// </summary>
        public void SetStatusText(string value)
        {

         }

        /// <summary>
        /// FastDialog member
        /// </summary>
        public IConsoleAlert FastDialog => new CVirtualConsoleAlert();

        /// <summary>
        /// NetMonitor member
        /// </summary>
        public IConsoleNetActivityMonitor NetMonitor => new CVirtualConsoleNetMon();

        /// <summary>
        /// Has been modified available in console ?
        /// </summary>
        public bool HasBeenModified => false;

        /// <summary>
        /// Call to send the applications menu.
        /// </summary>
        /// <param name="value">The state when enabled.</param>
        public void SetModuleMenu(IMenuEntry[] value) { }

        /// <summary>
        /// Call to send the applications Toolbar.
        /// </summary>
        /// <param name="val">The state when enabled.</param>
        public void SetModuleToolBar(IToolBarButton[] val) { }

        /// <summary>
        /// Call to send the runtime status.
        /// </summary>
        /// <param name="solution">The currently loaded solution.</param>
        /// <param name="runtime">The currently selected runtime.</param>
        public void SetRuntimeStatusText(IAdxSolution solution, IAdxComponent runtime) { }

        /// <summary>
        /// Call to load a module into the result pane.
        /// </summary>
        /// <param name="pModuleResult">The module to load.</param>
        /// <returns>true if the module was loaded, false if not.</returns>
        public bool SetModulePanel(IModuleResultPane pModuleResult) => true;

        /// <summary>
        /// Call to unload a module into the result pane.
        /// </summary>
        public bool UnloadModulePanel() => true;
    }
}
