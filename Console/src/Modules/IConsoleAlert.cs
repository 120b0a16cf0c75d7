/*
 * Declares an alert shown with an icon level and message, and closed later.
 */
namespace BeldeLix.Console.Modules
{
    public interface IConsoleAlert
    {
        void Alert(IConsoleAlertIcon pIcon, string pstrMessage);
        void CloseAlert();
    }
}
