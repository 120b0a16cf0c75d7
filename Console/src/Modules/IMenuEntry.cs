using System.Drawing;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// A menu node; a separator entry is reported by IsSeparator.
    /// </summary>
    public interface IMenuEntry
    {
        IMenuEntry Parent { get; }
        IMenuEntry[] Childs { get; }
        Icon MenuEntryIcon { get; }
        bool Checked { get; set; }
        bool Enabled { get; set; }
        string Text { get; }

        /// <summary>
        ///	Methode permettant de savoir si une entrée de menu représente un séparateur 
        /// </summary>
        bool IsSeparator();

        /// <summary>
        ///	Methode appellée lorsque l'utilisateur active une entrée de menu
        /// </summary>
        void Click();
    }
}
