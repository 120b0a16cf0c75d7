using System.Windows.Forms;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// Interface d'une vue associée à l'affichage d'un module
    /// </summary>
    public interface IModuleResultPane
    {
        /// <summary>
        /// A module view loaded into the console's result area; Release frees it when unloaded.
        /// </summary>
        bool Release();
        bool Load();
        void Launch();
        IMenuEntry[] ActionMenu { get; }
        IToolBarButton[] ActionToolBar { get; }
        Control ResultPane { get; }
        bool HasBeenModified { get; }
    }
}
