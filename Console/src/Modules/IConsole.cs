/*
 * Declares what the host console offers to modules: status texts, an alert dialog, a
 * network-activity monitor, swapping of the module menu, toolbar and result panel, and a modified
 * flag.
 */
using BeldeLix.Console.AdxComponents;

namespace BeldeLix.Console.Modules
{
    public interface IConsole
    {
        void SetStatusText(string value);
        void SetRuntimeStatusText(IAdxSolution solution, IAdxComponent runtime);
        IConsoleAlert FastDialog { get; }
        IConsoleNetActivityMonitor NetMonitor { get; }
        void SetModuleMenu(IMenuEntry[] value);
        void SetModuleToolBar(IToolBarButton[] val);
        bool SetModulePanel(IModuleResultPane pModuleResult);
        bool UnloadModulePanel();
        bool HasBeenModified { get; }
    }
}
