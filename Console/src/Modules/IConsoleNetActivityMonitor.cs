/*
 * Declares a network-activity monitor that is shown with a message and hidden again.
 */
namespace BeldeLix.Console.Modules
{
    public interface IConsoleNetActivityMonitor
    {
        void ShowMonitor(string pstrMessage);
        void HideMonitor();
    }
}
